/// <summary>
/// Two values naming which kind of UI graphic a fade works on.
/// </summary>
public enum FadeType
{
    Image,
    Text
}
