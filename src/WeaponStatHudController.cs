/*
 * Fills six stat sliders and their value labels for one rifle, and previews an upgrade by
 * stretching an overlay bar inside each slider's fill area while showing the gain as text. Start
 * caches the overlays and labels by fixed child names, then shows the selected rifle.
 * UpdateWeaponData switches the shown rifle and ResetWeaponData restores plain values.
 * ShowUpgradeInfo always resets before drawing, so previews never stack. Reload time is the one
 * stat where lower is better, so its preview is drawn the other way round.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStatHudController : MonoBehaviour
{
    public Slider DamageSlider, RangeSlider, StabilitySlider, MaxZoomSlider, ClipSizeSlider, ReloadSlider;
    public Text Name;
    /// <summary>
    /// Overlay bars drawn over each slider's fill; a width of 0 hides the preview.
    /// </summary>
    private RectTransform DamageUpgrade, RangeUpgrade, StabilityUpgrade, MaxZoomUpgrade, ClipSizeUpgrade, ReloadUpgrade;
    private Text DamageText, RangeText, StabilityText, MaxZoomText, ClipSizeText, ReloadText;
    private Text DamageUpgradeText, RangeUpgradeText, StabilityUpgradeText, MaxZoomUpgradeText, ClipSizeUpgradeText, ReloadUpgradeText;
    private WeaponsManager WeaponMngr;
    /// <summary>
    /// Rifle whose stats are on display. Both ShowUpgradeInfo and ResetWeaponData read it, so
    /// UpdateWeaponData must have run first.
    /// </summary>
    private Weapon ShownWeapon;
    void Start()
    {
        WeaponMngr = GameObject.FindWithTag("MainScripts").GetComponent<WeaponsManager>();
        // Each slider needs a "Fill Area" child holding an "Upgrade" child, plus sibling "Value"
        // and "UpgradeValue" texts, for these lookups to find anything.
        DamageUpgrade = DamageSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        RangeUpgrade = RangeSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        StabilityUpgrade = StabilitySlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        MaxZoomUpgrade = MaxZoomSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        ClipSizeUpgrade = ClipSizeSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();
        ReloadUpgrade = ReloadSlider.transform.Find("Fill Area").Find("Upgrade").GetComponent<RectTransform>();

        DamageText = DamageSlider.transform.parent.Find("Value").GetComponent<Text>();
        RangeText = RangeSlider.transform.parent.Find("Value").GetComponent<Text>();
        StabilityText = StabilitySlider.transform.parent.Find("Value").GetComponent<Text>();
        MaxZoomText = MaxZoomSlider.transform.parent.Find("Value").GetComponent<Text>();
        ClipSizeText = ClipSizeSlider.transform.parent.Find("Value").GetComponent<Text>();
        ReloadText = ReloadSlider.transform.parent.Find("Value").GetComponent<Text>();

        DamageUpgradeText = DamageSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        RangeUpgradeText = RangeSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        StabilityUpgradeText = StabilitySlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        MaxZoomUpgradeText = MaxZoomSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        ClipSizeUpgradeText = ClipSizeSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();
        ReloadUpgradeText = ReloadSlider.transform.parent.Find("UpgradeValue").GetComponent<Text>();

        UpdateWeaponData(WeaponMngr.SelectedWeapon.Name);

    }

    public void UpdateWeaponData(string name)
    {
        ShownWeapon = WeaponMngr.GetWeaponWithName(name);
        Name.text = ShownWeapon.Name;
        ResetWeaponData();
    }
    public void ShowUpgradeInfo(WeaponUpgrade upgrade)
    {
        // Resetting first also restores the reload slider's value, which CalculateUpgradeSize
        // reads and then changes.
        ResetWeaponData();

        // Overlay width is the upgraded total scaled to a 190-unit bar. For example, damage 40 +
        // 10 on a slider max of 100 gives 50 / 100 × 190 = 95, reaching past the plain fill to
        // show the gain.
        DamageUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(DamageSlider, ShownWeapon.Damage + upgrade.Damage), 6);
        RangeUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(RangeSlider, ShownWeapon.Range + upgrade.Range), 6);
        StabilityUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(StabilitySlider, ShownWeapon.Stability + upgrade.Stability), 6);
        MaxZoomUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(MaxZoomSlider, ShownWeapon.MaxZoom + upgrade.MaxZoom), 6);
        ClipSizeUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(ClipSizeSlider, ShownWeapon.ClipSize + upgrade.ClipSize), 6);
        // For reload, the slider itself drops to the new, shorter time while the overlay keeps the
        // old fill width. The cut therefore shows as the overlay's excess over the fill.
        ReloadUpgrade.sizeDelta = new Vector2(CalculateUpgradeSize(ReloadSlider, ShownWeapon.ReloadTime + upgrade.ReloadTime, false), 6);


        // Labels appear only for gains; a zero or negative change leaves the text empty. Reload
        // shows only a reduction, printed as a minus sign and its absolute value.
        DamageUpgradeText.text = upgrade.Damage > 0 ? "+" + upgrade.Damage.ToString() : string.Empty;
        RangeUpgradeText.text = upgrade.Range > 0 ? "+" + upgrade.Range.ToString() + "ft" : string.Empty;
        StabilityUpgradeText.text = upgrade.Stability > 0 ? "+" + upgrade.Stability.ToString() + "%" : string.Empty;
        MaxZoomUpgradeText.text = upgrade.MaxZoom > 0 ? "+" + upgrade.MaxZoom.ToString() + "x" : string.Empty;
        ClipSizeUpgradeText.text = upgrade.ClipSize > 0 ? "+" + upgrade.ClipSize.ToString() : string.Empty;
        ReloadUpgradeText.text = upgrade.ReloadTime < 0 ? "-" + Mathf.Abs(upgrade.ReloadTime).ToString() + "s" : string.Empty;


        
    }

    public void ResetWeaponData()
    {
        // Slider clamps each value to its own min and max, so those scene settings must cover
        // every stat.
        DamageSlider.value = ShownWeapon.Damage;
        RangeSlider.value = ShownWeapon.Range;
        StabilitySlider.value = ShownWeapon.Stability;
        MaxZoomSlider.value = ShownWeapon.MaxZoom;
        ClipSizeSlider.value = ShownWeapon.ClipSize;
        ReloadSlider.value = ShownWeapon.ReloadTime;

        DamageText.text = ShownWeapon.Damage.ToString();
        RangeText.text = ShownWeapon.Range.ToString() + "ft";
        StabilityText.text = ShownWeapon.Stability.ToString() + "%";
        MaxZoomText.text = ShownWeapon.MaxZoom.ToString() + "x";
        ClipSizeText.text = ShownWeapon.ClipSize.ToString();
        ReloadText.text = ShownWeapon.ReloadTime.ToString() + "s";

        DamageUpgradeText.text = string.Empty;
        RangeUpgradeText.text = string.Empty;
        StabilityUpgradeText.text = string.Empty;
        MaxZoomUpgradeText.text = string.Empty;
        ClipSizeUpgradeText.text = string.Empty;
        ReloadUpgradeText.text = string.Empty;

        DamageUpgrade.sizeDelta = new Vector2(0, 6);
        RangeUpgrade.sizeDelta = new Vector2(0, 6);
        StabilityUpgrade.sizeDelta = new Vector2(0, 6);
        MaxZoomUpgrade.sizeDelta = new Vector2(0, 6);
        ClipSizeUpgrade.sizeDelta = new Vector2(0, 6);
        ReloadUpgrade.sizeDelta = new Vector2(0, 6);
    }

    /// <summary>
    /// Returns an overlay width for a 190-unit bar. With isPositive false it has a side effect: it
    /// reads the current fill width, moves the slider to newValue, and returns the old width.
    /// </summary>
    private float CalculateUpgradeSize(Slider slider, float newValue, bool isPositive = true)
    {
        if (isPositive)
        {
            return newValue / slider.maxValue * 190;
        }
        else
        {
            // For example, a 3 s reload on a max of 5 gives 3 / 5 × 190 = 114 before the slider
            // moves.
            float oldValue = (slider.value / slider.maxValue * 190);
            
            slider.value = newValue;
            return oldValue;
        }
    }


    // Update is called once per frame
    void Update()
    {

    }



}
