/// <summary>
/// Two language values, CH first (value 0), then EN (value 1).
/// </summary>
public enum LocalizatorLanguages {
CH,
EN,
}
