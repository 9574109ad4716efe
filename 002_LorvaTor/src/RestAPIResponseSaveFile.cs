/*
 * Save-file response shape: data carries an error flag, a status string and YourGame, whose
 * Content holds a BaseSave.
 */
using LorvaTor.SaveModule;

[System.Serializable]
public class RestAPIResponseSaveFile
{
    [System.Serializable]
    public class ResponseTestData
    {
        public ResponseTestYourGame YourGame;
        public bool                 error;
        public string               status;
    }

    [System.Serializable]
    public class ResponseTestYourGame
    {
        public BaseSave Content;
    }

    public ResponseTestData data;
}
