/// <summary>
/// The languages with a file under Resources/Languages; the names match SystemLanguage
/// </summary>
public enum Languages
{
    English,
    Chinese,
    Portuguese,
    Indonesian,
    Korean,
    Italian,
    Dutch,
    German,
    Japanese,
    Spanish,
    Swedish,
    Russian,
    Hebrew,
    Turkish,
    Vietnamese,
    Arabic,
    Romanian,
    Polish,
    Greek,
    French,
    Czech,
    Danish,
    Finnish,
    Filipino,
    Malay,
    Norwegian,
    Thai
}
