/// <summary>
/// The reload bar under the hero. It fills like the fever bar: SetValue takes the fraction.
/// </summary>
public class UIReload : FeverUI
{
}
