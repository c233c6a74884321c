/// <summary>
/// The pets PetManager can credit with the score made on a tile colour.
/// </summary>
public enum PetEnum
{
    Pet_Anole1,
    Pet_Anole2,
    Pet_Anole3,
    Pet_Anole4,
}
