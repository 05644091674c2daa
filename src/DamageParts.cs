/*
 * Collects mesh filters of installed parts and passes them by SendMessage to components on the
 * same object. Order matters: the count goes first, then each mesh, then SetDeformation applies
 * them; repairing sends ResetDeformMeshes before SetDeformation.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageParts : MonoBehaviour { // Устанавливает поврежденные детали
    public List<MeshFilter> deformMeshesList;

    public void AddDamagePart(MeshFilter part) {
        deformMeshesList.Add(part);
    }

    public void SetDamageParts() { // Сломанный
        SendMessage("SetDeformMeshesLength", deformMeshesList.Count);
        foreach(MeshFilter deformMesh in deformMeshesList) {
            SendMessage("SetDeformMeshes", deformMesh);
        }
        SendMessage("SetDeformation");
    }

    public void SetNoDamageParts() { // Починенный обратно к дефолту
        SendMessage("ResetDeformMeshes");
        SendMessage("SetDeformation");
    }
}
