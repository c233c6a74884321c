/// <summary>
/// The game's two languages by code: English and Chinese.
/// </summary>
public enum Language
{
    Lang_en,
    Lang_zh,
}
