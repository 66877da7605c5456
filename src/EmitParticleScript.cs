/*
 * Editor-only test helper: releasing the U key starts a coroutine that emits particles from the
 * assigned system for defaultEmissionTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmitParticleScript : MonoBehaviour {

    [SerializeField]
    private ParticleSystem particleSystem;

    [SerializeField]
    private float defaultEmissionTime = 1.0f;

    private void doEmission() {

        StartCoroutine(Emit(defaultEmissionTime));

    }

    IEnumerator Emit(float duration) {

        float endTime = Time.time + duration;

        // One particle per frame, so the total follows the frame rate: 1 second at 60 fps gives
        // about 60 particles.
        while (Time.time < endTime) {

            particleSystem.Emit(1);

            yield return null;
        }

        yield return null;
    }

    private void Update() {

        if (Application.isEditor) {

            if (Input.GetKeyUp(KeyCode.U)) {

                doEmission();
            }
        }
    }
}
