/// <summary>
/// Holds the selected upgrade, color and skin indexes as plain integer fields.
/// </summary>
public class CarUpgrade
{
    public int currentUpgrade;
    public int currentColor;
    public int currentSkin;
}
