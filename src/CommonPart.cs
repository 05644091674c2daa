using UnityEngine;

/// <summary>
/// Shared data for a tuning part. Sibling components receive OnBtnPart with the same flag.
/// </summary>
public class CommonPart : MonoBehaviour { // Запчасть, общие поля. На основе этого класса делаем специфические запчасти.
    public CarPartCategory.CarPartCategories carPartCategoryName; // ИдентификаторКатегорииДеталей
    public int carPartIndex; // ИндексДетали
    public Sprite carPartIcon; // Иконка детали

    public bool unlocked; // Разлочена деталь или нет
    public int price; // Цена разлочки, если нужно
    public bool selected; // Выбрана деталь этим игроком сейчас

    void OnBtnPart(bool _selected) { // При нажатии на кнопку с запчастью. Или она включается в гараже или отключается
        selected = _selected;
    }
}
