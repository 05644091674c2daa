/*
 * Spawns a replacement part at a mount point under the chassis when its option is selected and
 * hides it when deselected. The spawned copy is made once and after that only switched on or off.
 * Each showing repaints it from the shared ColorSetting. On first spawn its meshes are registered
 * with the car's DamageParts so they can be deformed, and Update keeps it at the mount point's
 * position.
 */
using UnityEngine;

public class ReplaceablePart : MonoBehaviour {  // Заменяемая запчасть
    public Transform tuningPart; // Заменяющая деталь
    public Transform mountPoint; // Место крепления
    public bool useDefaultScale;
    public Transform chassis;
    public ColorSetting colorSetting;
    public Material material; // Например для стекла тонировка
    public bool useCarMaterial;

    Transform installedPart;
    Transform car;

    void OnEnable() {
        // The car root is taken as three parents up, so this component must sit at least that deep
        // in the car's hierarchy, or this line throws.
        car = transform.parent.parent.parent;
    }

    void OnBtnPart(bool selected) { // При нажатии кнопки для запчасти, задать занеменяющую деталь или вернуть дефолт
        if(selected) {
            ShowTuningPart();
        } else {
            HideTuningPart();
        }
    }

    void HideTuningPart() {
        if(installedPart != null) {
            installedPart.gameObject.SetActive(false);
        }
    }

    void Update() {
        // Only position is copied each frame; rotation stays as it was set at spawn.
        if(mountPoint && installedPart) { // Чтобы запчасть на кочках следовала за колесом позицией
            installedPart.position = mountPoint.position;
        }
    }

    void ShowTuningPart() {
        if(tuningPart) {
            if(installedPart != null) {
                installedPart.gameObject.SetActive(true);
            } else {
                // Spawns only on the first showing, at mountPoint's pose, so mountPoint must be
                // set here even though Update tolerates its absence.
                installedPart = Instantiate(tuningPart, mountPoint.position, mountPoint.rotation) as Transform; // Спавним запчасть
                // и сразу устанавливаем на место
                if(!useDefaultScale) {
                    installedPart.localScale = chassis.localScale;
                }
                installedPart.parent = chassis;
                // Layer 9 is set on the part and its direct children only; deeper descendants keep
                // the prefab's layer.
                installedPart.gameObject.layer = 9; // видна только в гараже

                // задаем всем дочерним элементам установленной запчасти такой же слой 'вижу только Гараж'
                if(installedPart.childCount > 0) {
                    foreach(Transform ch in installedPart) {
                        ch.gameObject.layer = 9;
                    }
                }

                // Registration happens only at first spawn, so hiding and showing again adds no
                // duplicate meshes.
                SetDeformation(installedPart); // Задаем для машины возможность деформации колесных дисков
            }
            PaintPart(); // Покрасить запчасть в цвет машины
        }
    }

    /// <summary>
    /// Покрасить запчасть в цвет машины
    /// </summary>

    void PaintPart() {
        // The root renderer gets the car material only if its material has no main texture and
        // useCarMaterial is on. It gets the custom material if one is set and useCarMaterial is
        // off. Either way it is then tinted with the car colour.
        if(installedPart != null) {
            Renderer partRenderer = null;
            try {
                partRenderer = installedPart.GetComponent<Renderer>();
            } catch { }
            if(partRenderer) {
                if(partRenderer.material.mainTexture == null && useCarMaterial) {
                    partRenderer.material = colorSetting.carMaterial;
                }
                if(material && !useCarMaterial) {
                    partRenderer.material = material;
                }
                partRenderer.material.SetColor("_Color", colorSetting.carColor);
                if(colorSetting.cubemap) {
                    partRenderer.material.SetTexture("_Cube", colorSetting.cubemap);
                }
            }
            // Direct children are tinted only when one of those swaps happened, so a child with a
            // textured material under useCarMaterial keeps its own look.
            foreach(Transform child in installedPart) {
                bool needPaint = false;
                Renderer childRenderer = null;
                try {
                    childRenderer = child.GetComponent<Renderer>();
                } catch { }
                if(childRenderer) {
                    if(childRenderer.material.mainTexture == null && useCarMaterial) {
                        childRenderer.material = colorSetting.carMaterial;
                        needPaint = true;
                    }
                    if(material && !useCarMaterial) {
                        childRenderer.material = material;
                        needPaint = true;
                    }
                    if(needPaint) {
                        childRenderer.material.SetColor("_Color", colorSetting.carColor);
                        if(colorSetting.cubemap) {
                            childRenderer.material.SetTexture("_Cube", colorSetting.cubemap);
                        }
                    }
                }
            }
        }
    }

    void SetDeformation(Transform part) {
        // Registers the part's own mesh and its direct children's meshes. If car is null or
        // GetComponent throws, the exception is swallowed and nothing is registered.
        DamageParts damagePart = null;
        try {
            damagePart = car.GetComponent<DamageParts>();
        } catch { }
        if(damagePart != null) { // Если надо, искать дочерние запчасти
            if(part.GetComponent<MeshFilter>()) {
                damagePart.AddDamagePart(part.GetComponent<MeshFilter>());
            }
            if(part.childCount > 0) {
                foreach(Transform child in part) {
                    if(child.GetComponent<MeshFilter>()) {
                        damagePart.AddDamagePart(child.GetComponent<MeshFilter>());
                    }
                }
            }
        }
    }
}
