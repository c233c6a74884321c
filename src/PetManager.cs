using System.Collections.Generic;

public class PetManager
{
    public static PetManager Singleton = new PetManager();

    /// <summary>
    /// The pet credited with the score made on each tile colour.
    /// </summary>
    public Dictionary<TBlockColor, PetEnum> PetScoreColorMapping = new Dictionary<TBlockColor, PetEnum>();

    public void AddPetScoreColorMapping(TBlockColor color, PetEnum pet)
    {
        PetScoreColorMapping[color] = pet;
    }
}
