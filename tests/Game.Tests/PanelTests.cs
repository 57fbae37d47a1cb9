using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;

namespace Game.Tests
{
    [Collection("engine")]
    public class PanelTests
    {
        static PanelManager Panels => PanelManager.Instance;

        /// <summary>
        /// The newest copy named name + "(Clone)"; Last throws if there is none, which fails the
        /// test.
        /// </summary>
        static GameObject Child(GameObject parent, string name) =>
            Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject)
                .Last(go => go.name == name + "(Clone)");

        [Fact]
        public void ReportProblemOpensFromItsPrefabWithTitledBackground()
        {
            Player.Fresh();
            ReportProblem.Instance.ShowPanel();

            GameObject parent = ReportProblem.Instance.gameObject;
            Assert.True(Panels.IsPanelVisible(Panel.ReportProblem));
            Assert.True(Child(parent, "Background behind panel").activeSelf);
            Assert.True(Child(parent, "Report problem").activeSelf);
            Transform title = Child(parent, "Large").transform.Find(PanelManager.TITLE_GAMEOBJECT_PATH);
            Assert.False(string.IsNullOrEmpty(title.GetComponent<TextMeshProUGUI>().text));
            Assert.True(title.parent.gameObject.activeSelf);
        }

        [Fact]
        public void ClosingTheTopPanelByItsFrameButtonDimsThePanelBelowAgain()
        {
            Player.Fresh();
            ReportProblem.Instance.ShowPanel();
            // With a second panel on top, the dim background of the panel below is off.
            ReportProblemResultPanel.Instance.ShowPanel(false);
            GameObject lowerDim = Child(ReportProblem.Instance.gameObject, "Background behind panel");
            Assert.False(lowerDim.activeSelf);

            // The close button inside the "MediumOrange" frame, reached by the manager's own path.
            Tap(Child(ReportProblemResultPanel.Instance.gameObject, "MediumOrange").transform.Find(PanelManager.CLOSE_BUTTON_GAMEOBJECT_PATH));

            Assert.False(Panels.IsPanelVisible(Panel.ReportProblemResult));
            Assert.True(Panels.IsPanelVisible(Panel.ReportProblem));
            Assert.True(lowerDim.activeSelf);
        }

        [Fact]
        public void ClosingTheResultPanelRunsItsOnCloseAndDestroysItsObjects()
        {
            Player.Fresh();
            ReportProblem.Instance.ShowPanel();
            ReportProblemResultPanel.Instance.ShowPanel(true);
            GameObject result = Child(ReportProblemResultPanel.Instance.gameObject, "Report problem result");

            Tap(result.transform.Find("Close"));
            // Destroy takes effect at the end of a frame, so one frame runs first; `== null` is
            // Unity's check for a destroyed object.
            Engine.Frame();

            Assert.False(Panels.IsPanelVisible(Panel.ReportProblemResult));
            // The result panel's on-close also closes the report panel below it.
            Assert.False(Panels.IsPanelVisible(Panel.ReportProblem));
            Assert.True(result == null);
        }

        [Fact]
        public void APanelAskedToWaitOpensOnlyAfterTheOpenOneIsClosed()
        {
            Player.Fresh();
            ReportProblem.Instance.ShowPanel();
            GameObject canvas = new GameObject("Canvas");
            // Asked to wait: while the report panel is open nothing is made under the canvas, even
            // after five seconds.
            Panels.ShowPanel(canvas, string.Empty, Background.Common, Panel.OfflineIncome, false, null, showsWhenNoOtherPanelIsVisible: true);

            Engine.RunFor(5f);
            Assert.False(Panels.IsPanelVisible(Panel.OfflineIncome));
            Assert.Equal(0, canvas.transform.childCount);

            Panels.TryToClosePanel(Panel.ReportProblem);
            // After the close, the waiting panel opens only with a delay between 1.5 and 2.5
            // seconds of game time.
            Engine.RunFor(1.5f);
            Assert.False(Panels.IsPanelVisible(Panel.OfflineIncome));
            Engine.RunFor(1f);
            Assert.True(Panels.IsPanelVisible(Panel.OfflineIncome));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TryToRefreshPanelRefreshesOnlyAVisiblePanel()
        {
            Player.Fresh();
            GameObject canvas = new GameObject("Canvas");
            int refreshed = 0;
            GameObject refreshedPanel = null;
            void Show() => Panels.ShowPanel(canvas, string.Empty, Background.Common, Panel.Settings, false, null,
                refreshPanelAction: panel => { refreshed++; refreshedPanel = panel; });

            // A refresh before the panel is shown, and after it is closed, must not call the
            // refresh action.
            Panels.TryToRefreshPanel(Panel.Settings);
            Show();
            Panels.TryToRefreshPanel(Panel.Settings);
            Assert.Equal(1, refreshed);
            Assert.Same(Child(canvas, "Panel container"), refreshedPanel);

            Panels.TryToClosePanel(Panel.Settings);
            Panels.TryToRefreshPanel(Panel.Settings);
            Assert.Equal(1, refreshed);
        }
    }
}
