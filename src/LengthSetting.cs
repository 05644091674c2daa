/*
 * Lowers the chassis's non-wheel children by a fixed offset when this part is chosen, working from
 * heights recorded once in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LengthSet {
    [SerializeField]
    public Transform childs;
    [SerializeField]
    public float childsLocalPosY;
}

public class LengthSetting : MonoBehaviour {    // Устанавливает кардан на Стандартном типе подвески
    public float wheelDeltaPosY;
    public Transform chassis;
    public List<LengthSet> lengthSet = new List<LengthSet>();

    void Awake() {
        if(chassis) {
            // Only direct children that are active at Awake are recorded, and names containing
            // "wheel" or "Wheel" are skipped, so the wheels keep their height.
            foreach(Transform child in chassis) {
                if(child.gameObject.activeSelf) {
                    if(child.gameObject.name.Contains("wheel") || child.gameObject.name.Contains("Wheel")) {
                        continue;
                    }
                    LengthSet lset = new LengthSet();
                    lset.childs = child;
                    lset.childsLocalPosY = child.localPosition.y;
                    lengthSet.Add(lset);
                }
            }
        }
    }


    void OnBtnPart(bool selected) {
        if(selected) {
            foreach(LengthSet lset in lengthSet) {
                Vector3 childsLocalPos = lset.childs.localPosition;
                // Always offsets from the recorded height, so reselecting never stacks: y 0.5 with
                // delta 0.1 gives 0.4 every time. Deselecting leaves the pieces lowered.
                childsLocalPos.y = lset.childsLocalPosY - wheelDeltaPosY;
                lset.childs.localPosition = childsLocalPos;
            }
        }
    }
}
