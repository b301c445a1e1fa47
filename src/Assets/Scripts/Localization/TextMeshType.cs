/// <summary>
/// Chooses among three text components: Unity TextMesh, TextMeshPro, and TextMeshPro UI.
/// </summary>
public enum TextMeshType
{
    UnityTextMesh,
    TextMeshPro,
    TextMeshProUI
}
