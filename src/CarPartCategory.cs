using UnityEngine;

/// <summary>
/// Holds the parts of one category for the current car and the unlock flags saved for them.
/// </summary>
public class CarPartCategory : MonoBehaviour {  // Категория деталей: Дисковые диски, Диффузоры и пр.
    public enum CarPartCategories {
        rims = 1,
        spoilers,
        bumpers,
        exhausts,
        carbodys,
        lights,
        fairings,
        skirts,
        brakes,
        textures,
        colors
    };
    public CarPartCategories carPartCategoryName; // ИдентификаторКатегорииДеталей
    public Sprite carPartCategoryIcon; // Иконка Категории Деталей
    [HideInInspector]
    public CommonPart[] parts; // Список деталей этой категории
    [HideInInspector]
    public int installedPartIndex; // Номер установленной детали для сохранения
    string[] partsUnlockedArray; // PartsUnlockedString: 101010101 строка цифр, где 1-деталь разлочена, 0-не разлочена
    int carIndex;

    /// <summary>
    /// One character per part, with only the first part unlocked. A category with more parts than
    /// characters would index past the end below.
    /// </summary>
    string partsUnlockedDefaultValue = "100000000"; //9 // Сохраняется в сейв: 
                        //             LockedPartsNN, где NN — номер машины и категории деталей
    void Awake() {
        parts = GetComponentsInChildren<CommonPart>(); // Перечень апгрейдов для текущей категории
        try {
            // Without a GarageController tagged MAIN, Awake returns early and leaves
            // partsUnlockedArray null.
            carIndex = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GarageController>().CurCarIndex;
        } catch { return; }
        // The key is the car index followed by the category number. For example, car 2 with
        // spoilers (2) gives "LockedParts22".
        string partsUnlocked = PlayerPrefs.GetString("LockedParts" + carIndex + (int) carPartCategoryName, partsUnlockedDefaultValue);
        partsUnlockedArray = new string[partsUnlocked.Length]; // Создаем массив для записи флагов разблокировки
        for(int i = 0; i < partsUnlocked.Length; i++) {
            partsUnlockedArray[i] = partsUnlocked[i].ToString();
        }

        int j = 0;
        foreach(CommonPart part in parts) { // Проверка, разблочена ли запчасть для игрока
            // Flags are matched to parts by their child order, so reordering the children changes
            // which part each flag belongs to.
            part.unlocked = IsUnlockedPart(partsUnlockedArray[j++]);
        }
    }

    bool IsUnlockedPart(string partUnlockedFlag) {
        if(partUnlockedFlag.Equals("1")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Saves the whole flag string right away and marks the part as installed.
    /// </summary>
    public void UnlockedPart(int num) { // Отмечаем разблокировку детали по успешной покупке
        partsUnlockedArray[num] = "1";
        PlayerPrefs.SetString("LockedParts" + carIndex + (int) carPartCategoryName, string.Join(string.Empty, partsUnlockedArray));
        installedPartIndex = num;
    }
}
