/// <summary>
/// The settings an atlas folder keeps for building its atlases (MUIAtlasFolder.atlasParams). The
/// atlas builder that would read them is not part of the game's code, and nothing else reads them,
/// so no settings are declared.
/// </summary>
[System.Serializable]
public class MUIAtlasCreationParams {
}
