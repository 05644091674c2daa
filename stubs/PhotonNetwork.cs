// Stand-in for Photon's PhotonNetwork: no network here; LoadLevel hands on to scene loading.
using UnityEngine.SceneManagement;

public static class PhotonNetwork
{
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
