using System;

public class FtueManager
{
    public static FtueManager Instance;
    public bool HasFtue() { throw new NotImplementedException("Map and map pop-ups"); }
}
