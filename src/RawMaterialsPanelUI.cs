/// <summary>
/// Groups inspector-set references for a panel: box widgets, a text label, an arrows object, a
/// button and an in-app purchase button.
/// </summary>
public class RawMaterialsPanelUI : UnityEngine.MonoBehaviour
{
    public System.Collections.Generic.List<BoxUI> boxes;
    public TMPro.TextMeshProUGUI maxAwayTime;
    public UnityEngine.GameObject arrows;
    public UnityEngine.UI.Button buySecondBoxButton;
    public UnityEngine.Purchasing.IAPButton buyAllBoxesButton;
}
