using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Showroom sequence: shows the day's spoiler, then the day's rim, then returns to the garage.
/// </summary>
public class SpawnBonus : MonoBehaviour {
    public Transform spawnSpoilers;
    public Transform spawnRims;
    public GameObject[] spoilers;
    public GameObject[] rims;
    public GameObject[] garageObjs;
    public GameObject[] showroomObjs;
    public GameObject faderGarage;
    public GameObject faderShowroom;
    public PlayerMoney money;
    //
    int curDay;
    GameObject spoiler;
    GameObject rim;

    /// <summary>
    /// Each spawned part is shown for this delay before the sequence advances on its own.
    /// </summary>
    IEnumerator NextCoroutine(float delay) {
        yield return new WaitForSeconds(delay);
        OnBtnNext();
    }

    public void OnBtnNext() {  // Следующий день и спавн след запчасти
        StopAllCoroutines(); // таймер показа текущей запчасти больше не нужен
        faderShowroom.GetComponent<LevelLoadFade>().FadeAndLoadLevel(new Color32(0, 0, 0, 0), 1f, false);
        StartCoroutine(OnBtnNextCoroutine());
    }
    /// <summary>
    /// Waits one second for the fade-out before swapping parts.
    /// </summary>
    IEnumerator OnBtnNextCoroutine() {
        yield return new WaitForSeconds(1f);
        if(spoiler) { // если еще был спойлер, то его удаляем
            Destroy(spoiler);
        }
        // A rim is the last step, so removing it ends the showroom visit.
        if(rim) { // если еще был диск, то его удаляем и выходим на парковку
            Destroy(rim);
            GoToGarage();
        } else if(rims.Length >= curDay && rims[curDay - 1]) { // если можно создать диск и есть архивная запчасть
            // Turned 180 degrees about Y relative to the spawn point, unlike the first-visit rim
            // spawn.
            rim = Instantiate(rims[curDay - 1], spawnRims.position, spawnRims.rotation * Quaternion.Euler(0.0f, 180.0f, 0.0f)) as GameObject;
            faderShowroom.GetComponent<LevelLoadFade>().FadeAndLoadLevel(new Color32(0, 0, 0, 255), 1f, true);
            StartCoroutine(NextCoroutine(10.0f));
        } else { // иначе сразу на парковку
            GoToGarage();
        }
    }

    void GoToGarage() {
        foreach(GameObject p in garageObjs) {
            p.SetActive(true);
        }
        foreach(GameObject p in showroomObjs) {
            p.SetActive(false);
        }
        faderGarage.GetComponent<LevelLoadFade>().FadeAndLoadLevel(new Color32(0, 0, 0, 255), 1f, true);
    }

    /// <summary>
    /// Reads the day from secure storage. Day 1 also grants 100 money each time this runs.
    /// </summary>
    void FirstInit() {
        curDay = SecureValues.GetCurDay();
        if(curDay == 1) {
            money.AddMoney(100); // подарок
        }
        // If neither array has an entry for the day, nothing spawns and no timer starts.
        if(spoilers.Length >= curDay && spoilers[curDay - 1]) { // если можно создать спойлер и есть архивная запчасть
            spoiler = Instantiate(spoilers[curDay - 1], spawnSpoilers.position, spawnSpoilers.rotation) as GameObject;
            StartCoroutine(NextCoroutine(10.0f));
        } else if(rims.Length >= curDay && rims[curDay - 1]) { // если можно создать диск и есть архивная запчасть
            rim = Instantiate(rims[curDay - 1], spawnRims.position, spawnRims.rotation) as GameObject;
            StartCoroutine(NextCoroutine(10.0f));
        }
    }

    /// <summary>
    /// FirstInit runs before the fade so the part already exists when the showroom becomes visible.
    /// </summary>
    public void GoToShowroom() {  // Выход из гаража в виртуальный магазин
        FirstInit();
        faderGarage.GetComponent<LevelLoadFade>().FadeAndLoadLevel(new Color32(0, 0, 0, 0), 1f, false);
        StartCoroutine(GoToShowroomCoroutine());
    }
    IEnumerator GoToShowroomCoroutine() {
        yield return new WaitForSeconds(1f);
        foreach(GameObject p in garageObjs) {
            p.SetActive(false);
        }
        foreach(GameObject p in showroomObjs) {
            p.SetActive(true);
        }
        faderShowroom.GetComponent<LevelLoadFade>().FadeAndLoadLevel(new Color32(0, 0, 0, 255), 1f, true);
    }
}
