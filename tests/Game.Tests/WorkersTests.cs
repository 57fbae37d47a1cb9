/*
 * Drives the workers' office and the mailbox from a new game through the menu and the office
 * panels: hire, replace offers, train, dismiss, the maintenance person and hourly wages. Stands
 * are built first through their own build buttons, since workers are hired for a built stand; Hire
 * then taps the first stand's Employ row and an offer slot in the recruitment panel. Panels are
 * found anew at each step with Shown, which takes the newest copy of a panel after it was rebuilt.
 * Several tests end by checking that Engine.Exceptions is empty, so an error thrown during a frame
 * also fails the test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;

namespace Game.Tests
{
    /// <summary>The workers' office (hire, train, dismiss, wages) and the mailbox, reached from a
    /// new game as the player's taps reach them.</summary>
    [Collection("engine")]
    public class WorkersTests
    {
        /// <summary>
        /// The first stand in the production controller's list, the one the row "Stand 1" belongs
        /// to.
        /// </summary>
        static Stand FirstStand => ProductionController.Instance.stands[0];
        /// <summary>
        /// Looked up on each use, so it is always taken from the newest copy of the office list.
        /// </summary>
        static Transform FirstStandRow => Shown(AllWorkersPanel.Instance, "All workers").Find("Mask/Content/Stand 1");
        static global::Player Game => global::Player.Instance;

        /// <summary>Builds a stand through its build button and waits until it stands.</summary>
        static void Build(Stand stand)
        {
            // The stand's create button opens the build panel, which is then found with
            // FindObjectOfType.
            Tap(stand.appearance.createStandButton.transform);
            Tap(Shown(UnityEngine.Object.FindObjectOfType<BuildOrUpgradeStandPanel>(), "Build stand").Find("Construct button"));
            // Waits up to 200 seconds of game time for the stand to finish.
            Player.RunUntil(() => stand.WasBuilt(), 200f);
        }

        /// <summary>A new game whose first stand is built through its build button.</summary>
        static void NewGameWithTheFirstStandBuilt()
        {
            Player.NewGame();
            Build(FirstStand);
        }

        /// <summary>A new game with all five stands built (they cost 236,000).</summary>
        static void NewGameWithEveryStandBuilt()
        {
            Player.NewGame();
            // The money is added before the first build, so each Construct tap can pay.
            global::Player.AddMoney(300000);
            // Stands are built in list order, and each one is finished before the next starts.
            foreach (Stand stand in ProductionController.Instance.stands) Build(stand);
        }

        /// <summary>Opens the office from the menu and hires the first stand's offer in that slot.</summary>
        static Worker Hire(int slot)
        {
            Menu.Instance.HumanResourcesButton();
            Tap(FirstStandRow.Find("No worker/Employ"));
            // The offers are read after the Employ tap opened the recruitment panel; slot 0 is
            // shown in the row "Worker 1".
            Worker offer = HumanResources.Instance.GetWorkersForStand()[slot];
            // Row names count from 1, so slot 3 taps "Worker 4/Employ".
            Tap(Shown(RecruitmentDepartmentPanel.Instance, "Recruitment Department").Find("Workers/Worker " + (slot + 1) + "/Employ"));
            // The offer is returned as read before the hire, and the tests compare it by
            // reference.
            return offer;
        }

        static Transform MaintenancePersonRow => Shown(AllWorkersPanel.Instance, "All workers").Find("Mask/Content/Maintenance person");

        /// <summary>Hires the first offer for the maintenance person from the open office.</summary>
        static void HireTheMaintenancePerson()
        {
            Tap(MaintenancePersonRow.Find("No worker/Employ"));
            // Always takes the first offer, "Worker 1".
            Tap(Shown(RecruitmentDepartmentPanel.Instance, "Recruitment Department").Find("Workers/Worker 1/Employ"));
        }

        /// <summary>Opens the worker's training from the office and starts it.</summary>
        static void Train()
        {
            // The Training button shows only in a row whose worker is employed.
            Tap(FirstStandRow.Find("Worker employed/Buttons/Training"));
            Tap(Shown(TrainingPanel.Instance, "Training panel").Find("Training not in progress/Train"));
        }

        [Fact]
        public void HiringAWorkerForAStandPutsItOnThatStandAndTakesItOffTheOffers()
        {
            NewGameWithTheFirstStandBuilt();

            Worker worker = Hire(0);
            // One frame so the stand's worker animation and the refreshed office list appear.
            Engine.Frame();

            Assert.Same(worker, FirstStand.worker);
            Assert.Contains(worker, HumanResources.data.employedWorkers);
            Assert.DoesNotContain(worker, HumanResources.data.notEmployedWorkers);
            Assert.NotNull(FirstStand.appearance.workerAnimation.transform.Find("Worker animation(Clone)"));
            Assert.Equal(worker.name, FirstStandRow.Find("Worker employed/Information/Worker name").GetComponent<Text>().text);
            Assert.Single(AllWorkersPanel.Instance.transform.Cast<Transform>(), t => t.name == "All workers(Clone)"); // the list came back once
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AWorkerHiredWhileAPartIsOnTheStandTapsOnceAWorkCycle()
        {
            NewGameWithTheFirstStandBuilt();
            // The worker is hired only once a part is on the stand.
            Player.RunUntil(() => FirstStand.subassembly != null);

            Worker worker = Hire(0);
            float taps = FirstStand.data.productionTaps;
            // Runs one and a half single works: long enough for one cycle to finish but not two. A
            // 4-second cycle, for example, runs for 6 seconds.
            Engine.RunFor(HumanResources.Instance.GetTimeOfFinishingSingleWork(worker) * 1.5f);

            // That one cycle adds one worker tap, worth the stronger-workers multiplier.
            Assert.Equal(taps + Bonuses.Instance.GetStrongerWorkersMultiplier(), FirstStand.data.productionTaps, 3);
        }

        [Fact]
        public void ReplacingTheOffersForCrystalsShowsNewOnes()
        {
            NewGameWithTheFirstStandBuilt();
            long crystals = Game.crystals;
            Menu.Instance.HumanResourcesButton();
            Tap(FirstStandRow.Find("No worker/Employ"));
            // The offers before the replace, to check that none of them comes back.
            var before = HumanResources.Instance.GetWorkersForStand();

            Tap(Shown(RecruitmentDepartmentPanel.Instance, "Recruitment Department").Find("Replace workers currency"));

            var offers = HumanResources.Instance.GetWorkersForStand();
            // The replace takes its price in crystals and keeps four offers, none of them seen
            // before.
            Assert.Equal(crystals - HumanResources.Instance.replaceWorkersPriceInCrystals, Game.crystals);
            Assert.Equal(4, offers.Count);
            Assert.Empty(offers.Intersect(before));
            // The panel is rebuilt and shows the new first offer.
            Assert.Equal(offers[0].name, Shown(RecruitmentDepartmentPanel.Instance, "Recruitment Department").Find("Workers/Worker 1/Information/Worker name").GetComponent<Text>().text);
        }

        [Fact]
        public void TheLastOfferIsAnOutstandingWorkerHiredForCrystals()
        {
            NewGameWithTheFirstStandBuilt();
            long crystals = Game.crystals;

            // Slot 3 is the fourth and last offer.
            Worker worker = Hire(3);

            Assert.Equal(Perks.Outstanding, worker.Perk);
            // This hire is paid in crystals, at the hiring price.
            Assert.Equal(crystals - HumanResources.Instance.hiringWorkerPriceInCrystals, Game.crystals);
            Assert.Same(worker, FirstStand.worker);
        }

        [Fact]
        public void TheMaintenancePersonIsHiredOnceTheLastStandIsBuiltAndComesToTheFactory()
        {
            Player.NewGame();
            global::Player.AddMoney(300000); // the five stands cost 236,000
            Menu.Instance.HumanResourcesButton();
            Transform employ = Shown(AllWorkersPanel.Instance, "All workers").Find("Mask/Content/Maintenance person/No worker/Employ");
            // While stands are still unbuilt, the maintenance person's Employ button is off.
            Assert.False(employ.GetComponent<Button>().interactable);
            // The office is closed, so the menu opens it afresh after the builds.
            PanelManager.Instance.TryToClosePanel(Panel.AllWorkers);

            foreach (Stand stand in ProductionController.Instance.stands) Build(stand);
            Menu.Instance.HumanResourcesButton();
            Tap(Shown(AllWorkersPanel.Instance, "All workers").Find("Mask/Content/Maintenance person/No worker/Employ"));
            // Read after the Employ tap fills the offers and before Worker 1 is hired.
            Worker worker = HumanResources.Instance.GetWorkersForStand()[0];
            Tap(Shown(RecruitmentDepartmentPanel.Instance, "Recruitment Department").Find("Workers/Worker 1/Employ"));

            Assert.True(HumanResources.Instance.MaintenancePersonIsHired());
            Assert.True(worker.IsMaintenancePerson());
            // Hiring puts his animation under the maintenance person's object.
            Assert.NotNull(MaintenancePerson.Instance.transform.Find("Maintenance person animation(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AMaintenancePersonHiredAgainGoesToRepairTheStandThatNeedsIt()
        {
            NewGameWithEveryStandBuilt();
            Menu.Instance.HumanResourcesButton();
            HireTheMaintenancePerson();
            Engine.Frame(); // nothing to repair: he waits in the office
            Tap(MaintenancePersonRow.Find("Worker employed/Buttons/Dismiss"));
            // He is dismissed so he can be hired again while a stand needs him.
            Tap(Shown(DismissPanel.Instance, "Dismissal panel").Find("Pay/Button"));
            // Setting the produced units to the durability minimum makes the first stand need a
            // repair.
            FirstStand.data.unitsProduced = FirstStand.durablityMin;

            HireTheMaintenancePerson();

            // The repair is done once the stand's produced units are back at 0, within 60 seconds
            // of game time.
            Player.RunUntil(() => FirstStand.unitsProduced == 0, 60f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheMaintenancePersonWalksFromOneStandToAHigherOneAlongTheirPathInOrder()
        {
            NewGameWithEveryStandBuilt();
            // The path between two stands, its points ordered from the lower stand to the higher.
            var path = new GameObject("Stand 1 - Stand 2");
            for (int point = 1; point <= 2; point++)
            {
                var pointObject = new GameObject(point.ToString());
                pointObject.transform.SetParent(path.transform);
                pointObject.transform.position = new Vector3(point, 0f, 0f);
            }
            // The path is added to the ones the maintenance person walks.
            MaintenancePerson.Instance.pathContainers.Add(path);
            FirstStand.data.unitsProduced = FirstStand.durablityMin;
            Stand second = ProductionController.Instance.stands[1];
            // Both stands need a repair, so he must go from the first on to the second.
            second.data.unitsProduced = second.durablityMin;

            Menu.Instance.HumanResourcesButton();
            HireTheMaintenancePerson();
            // His animation's teleport event moves him to the point he walks to.
            Transform person = MaintenancePerson.Instance.transform.Find("Maintenance person animation(Clone)");
            // Without the helper and the clip event, the teleport that moves him to the next point
            // would never fire.
            person.gameObject.AddComponent<MaintenancePersonAnimationHelper>();
            // The "Teleport" event fires 0.1 seconds into the "teleport" clip.
            person.GetComponent<Animator>().AddClipEvent("teleport", 0.1f, "Teleport");

            // From stand 1 he goes on to stand 2 and ends at the path's last point, by stand 2.
            Player.RunUntil(() => MaintenancePerson.Instance.transform.position == new Vector3(2f, 0f, 0f), 60f);
            // He arrived at x = 2 with no exception thrown on the way.
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void DismissingAWorkerForThreeWagesFreesTheStand()
        {
            NewGameWithTheFirstStandBuilt();
            Worker worker = Hire(0);
            ulong money = Game.money;

            // Dismiss opens the dismissal panel, where Pay confirms.
            Tap(FirstStandRow.Find("Worker employed/Buttons/Dismiss"));
            Tap(Shown(DismissPanel.Instance, "Dismissal panel").Find("Pay/Button"));

            Assert.Null(FirstStand.worker);
            Assert.DoesNotContain(worker, HumanResources.data.employedWorkers);
            // The dismissal costs three times the worker's wages; the product is cast to ulong to
            // subtract it from the money.
            Assert.Equal(money - (ulong)(3 * worker.Wages()), Game.money);
            Engine.Frame();
            // The worker animation is gone one frame after the dismissal.
            Assert.Null(FirstStand.appearance.workerAnimation.transform.Find("Worker animation(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TrainingRunsItsTimeThenRaisesWhatItsEffectsSay()
        {
            NewGameWithTheFirstStandBuilt();
            Worker worker = Hire(0);
            Characteristics before = worker.characteristics;
            // Wages before the training, to check whether they rose.
            int wages = worker.Wages();

            Train();
            Engine.RunFor(5f);
            Assert.True(worker.trains);
            // After 5 seconds the training is running and the worker's one available training is
            // used.
            Assert.Equal(0, worker.availableTraining);
            // The training runs on the wall clock: its five minutes pass.
            worker.trainingInformation.startDate -= TimeSpan.FromMinutes(5);
            // Both dates are moved back together, so the training keeps its length; the 1.5
            // seconds of frames that follow let the game see that it has ended.
            worker.trainingInformation.endDate -= TimeSpan.FromMinutes(5);
            Engine.RunFor(1.5f);

            var effects = worker.trainingInformation.trainingEffects;
            Assert.False(worker.trains);
            Assert.Equal(1, worker.trainingInformation.amountOfTrainingCompleted);
            // Each trait rises by exactly 1 when its effect says so, and is left as it was
            // otherwise.
            Assert.Equal(before.accuracy + (effects.willAccuracyIncrease ? 1 : 0), worker.characteristics.accuracy);
            Assert.Equal(before.speed + (effects.willSpeedIncrease ? 1 : 0), worker.characteristics.speed);
            Assert.Equal(before.strength + (effects.willStrengthIncrease ? 1 : 0), worker.characteristics.strength);
            Assert.Equal(effects.willWagesIncrease, worker.Wages() > wages);
            Engine.Frame();
            Assert.False(Shown(TrainingPanel.Instance, "Training panel").Find("Training not in progress/Train").GetComponent<Button>().interactable); // its one training is used
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SkippingATrainingCostsTheCrystalsItsButtonShowsAndEndsIt()
        {
            NewGameWithTheFirstStandBuilt();
            Worker worker = Hire(0);
            long crystals = Game.crystals;

            Train();
            // The Currency button of a running training ends it for crystals.
            Tap(Shown(TrainingPanel.Instance, "Training panel").Find("Training in progress/Currency"));

            // The price compared is GetSkipTrainingPriceInCrystals with the argument 0.
            Assert.Equal(crystals - HumanResources.Instance.GetSkipTrainingPriceInCrystals(0), Game.crystals);
            Assert.False(worker.trains);
            Assert.Equal(1, worker.trainingInformation.amountOfTrainingCompleted);
        }

        [Fact]
        public void WagesAreTakenFromTheMoneyEveryHourOfGameTime()
        {
            NewGameWithTheFirstStandBuilt();
            Worker worker = Hire(0);

            // One-second frames keep this long wait short; 880 seconds stays under the 900 that
            // make a game hour.
            RunLong(880f); // the game clock runs 4 times faster: an hour is 900 s
            Assert.Equal(0UL, HumanResources.data.alreadyPaidWages);
            ulong money = Game.money;
            // 30 more seconds reach 910, past the hour, so exactly one wage is taken.
            RunLong(30f);

            Assert.Equal(money - (ulong)worker.Wages(), Game.money);
            // The paid wages are added up in alreadyPaidWages.
            Assert.Equal((ulong)worker.Wages(), HumanResources.data.alreadyPaidWages);
        }

        [Fact]
        public void AMessageAddedToTheMailboxIsSavedAndLoadedWithTheGame()
        {
            Player.NewGame();

            Mailbox.Instance.AddMessage("Hello");
            // StartAgainAfter with zero time away quits, which saves the game, and starts again at
            // the real time.
            StartAgainAfter(TimeSpan.Zero);

            // After the reload, the message is still the first one in the mailbox.
            Assert.Equal("Hello", Game.mailboxData.messages[0].message);
        }
    }
}
