/// <summary>
/// Component that Utiles.ApplySoundMods asks to change its object's sound.
/// </summary>
public interface ISoundModifier
{
    void ApplyModifications();
    void ResetModifications();
}
