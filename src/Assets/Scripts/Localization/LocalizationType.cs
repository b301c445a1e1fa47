/// <summary>
/// Names the two values a localization setting chooses between: GameObjectName or TextFieldName.
/// </summary>
public enum LocalizationType
{
    GameObjectName,
    TextFieldName
}
