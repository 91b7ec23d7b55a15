using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop upgrade button: shows what the next upgrade of its characteristic costs.
/// </summary>
public class ButtonShowParametrs : MonoBehaviour
{
    public CONSTANTS.CHARACTERISTICS Characteristic;

    public Text TextViewGoldForUpgrade;

    private void Start()
    {
        UpdateGoldForUpgrade();
    }

    public void UpdateGoldForUpgrade()
    {
        TextViewGoldForUpgrade.text = string.Empty + ShopController.Singleton.GetGoldForUpgrade(Characteristic);
    }
}
