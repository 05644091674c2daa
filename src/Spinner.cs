/*
 * Starts spinning around its local forward axis after a random delay of 0 to 8 seconds, at
 * rotateSpeed degrees per second; at 50, one turn takes 7.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class Spinner : MonoBehaviour {
    public float rotateSpeed = 50f;
    bool isRotate;

    void Start() {
        StartCoroutine("StartWindMotor");
    }

    void Update() {
        if(isRotate) {
            transform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
        }
    }

    IEnumerator StartWindMotor() {
        yield return new WaitForSeconds(Random.Range(0f, 8.0f));
        isRotate = true;
    }
}
