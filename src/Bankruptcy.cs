/*
 * Shows the bankruptcy panel and plays a sound when the player can neither afford the first
 * stand's raw material nor earn money from stock, subassemblies or parked cars. The check reruns
 * on every "moneyAmountChanged" event; NewGame resets the player and reloads the active scene.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bankruptcy : Singleton<Bankruptcy> {
   private BankruptcyData bankruptcyData;

   private void Start() {
      bankruptcyData = Singleton<Player>.Instance.bankruptcyData;
      EventManager.AddListener("moneyAmountChanged", OnMoneyAmountChanged);
   }

   public void OnMoneyAmountChanged() {
      // All four conditions must hold, so a panel already shown or a pending money reset
      // suppresses it.
      if (!bankruptcyData.panelWasShown && !IsThereEnoughMoneyToBuyRawMaterialOnFirstStand() && !PlayerCanEarnMoney() && !Singleton<Player>.Instance.moneyWillBeReset) {
         Singleton<BankruptcyPanel>.Instance.Show();
         Singleton<Sounds>.Instance.PlaySound(SoundName.Bankrupt);
      }
   }

   public IEnumerator NewGame() {
      Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Settings);
      Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Bankruptcy);
      Singleton<Loading>.Instance.ShowSceneLoadingPanel();
      // Waiting one frame lets the loading panel appear before the reset and reload.
      yield return null;
      Singleton<Player>.Instance.OnBankruptcy();
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
      Singleton<Player>.Instance.Load();
   }

   private bool IsThereAnyParkingCar() {
      return Singleton<Parking>.Instance.parkingCars.Count > 0;
   }

   private bool IsThereEnoughMoneyToBuyRawMaterialOnFirstStand() {
      // Uses the price of the first entry in rawMaterials; negative money always counts as not
      // enough.
      return !Singleton<Player>.Instance.hasNegativeAmountOfMoney && !(Singleton<Player>.Instance.money < System.Convert.ToUInt64(Singleton<Storehouse>.Instance.rawMaterials.Values.ToList()[0].GetPrice(false)));
   }

   private bool IsThereAnyRawMaterial() {
      return Singleton<Storehouse>.Instance.rawMaterials.Values.ToList().Any(rawMaterial => { return rawMaterial.quantity > 0; });
   }

   private bool PlayerCanEarnMoney() {
      return IsThereAnyRawMaterial() || IsThereAnySubassembly() || IsThereAnyParkingCar();
   }

   private bool IsThereAnySubassembly() {
      return Singleton<Subassemblies>.Instance.data.subassemblies.Count > 0;
   }
}
