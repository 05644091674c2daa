// Stand-in for the sign-in and achievements service: nobody signs in here; Nickname is whatever the
// host sets (null: not signed in). Achievements are printed and recorded.
using System.Collections.Generic;
using UnityEngine;

public class SocialInstance : MonoBehaviour
{
    public static SocialInstance Instance;
    public string Nickname;
    public readonly List<string> achievements = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void UnlockAchievement(string id)
    {
        achievements.Add(id);
        Host.Print("achievement: " + id);
    }

    public void SignOut()
    {
        Nickname = null;
    }
}
