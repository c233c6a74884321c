// Stand-in for the game server's user record: its public data, saved with the server's data.
using System;

public class CloudGameUser
{
    public class PublicDataT
    {
        public int Sentiment;

        public void Save(Action callback)
        {
            CloudStore.Instance.Save();
            if (callback != null)
            {
                callback();
            }
        }
    }

    public PublicDataT PublicData = new PublicDataT();
}
