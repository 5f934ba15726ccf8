/*
 * Runs a double-slit demo, with the mode picked by Emit. Mode 0 fires particles in a fan. Mode 1
 * places wave sources at the emitter and both slits, then fades in an intensity pattern. Mode 2
 * shows the waves and then drops quantum hits on the screen. Each Emit first stops coroutines,
 * hides intensity and destroys everything under children. Update calls Emit(3), which only clears,
 * while the image is untracked or root shows another child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmitterScript : MonoBehaviour
{
    public GameObject particlePrefab;
    public GameObject wavePrefab;
    public GameObject quantumPrefab;
    public GameObject intensity;
    public Transform children;
    public DefaultTrackableEventHandler image;
    public Root root;

    public float slitAngle1 = 15f;
    public float slitAngle2 = 12f;
    public float slitSpan = 80f;
    public float slitDistance = 15f;
    public float screenDistance = 30f;

    /* private functions */

    private void CreateNewWave(Vector3 pos)
    {
        GameObject waveInstance = Instantiate(wavePrefab, children);
        waveInstance.transform.localPosition = pos;
        waveInstance.transform.localEulerAngles = Vector3.left * -90f;
        ParticleSystem waveSystem = waveInstance.GetComponent<ParticleSystem>();
        ParticleSystem.MainModule main = waveSystem.main;
        main.startSize = 50f;
    }

    private void EmitWaves(bool wave)
    {
        CreateNewWave(transform.localPosition);

        Vector3 newPos = transform.localPosition + Vector3.forward * slitDistance;
        // The slit sources sit slitDistance ahead, offset sideways by tan(mean slit
        // angle)·slitDistance; the defaults give tan(13.5°)·15 ≈ 3.6.
        CreateNewWave(newPos + Vector3.left * (Mathf.Tan(Mathf.Deg2Rad * (slitAngle1 + slitAngle2) / 2f) * slitDistance));
        CreateNewWave(newPos - Vector3.left * (Mathf.Tan(Mathf.Deg2Rad * (slitAngle1 + slitAngle2) / 2f) * slitDistance));

        if(wave)
        {
            // Only wave mode fades in the intensity overlay.
            StartCoroutine(DisplayIntensity());
        }
    }

    IEnumerator DisplayIntensity()
    {
        yield return new WaitForSeconds(2f);
        intensity.SetActive(true);

        Color col = intensity.GetComponent<Renderer>().material.color;
        float alpha = 0f;
        while(alpha < 1f)
        {
            // 100 steps of 0.01 at one per fixed update.
            alpha += 0.01f;
            intensity.GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, alpha);
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator EmitParticlesCoroutine()
    {
        for(int i = 0; i < 100; i++)
        {
            Transform particle = Instantiate(particlePrefab, children).transform;
            particle.localPosition = transform.localPosition + Vector3.up * (Random.value * 4f - 2f);    // +/- 2
            // Yaw is uniform within ±slitSpan/2 (±40 by default). Particle then destroys those
            // outside the slit band.
            particle.localEulerAngles = Vector3.up * (Random.value * slitSpan - slitSpan / 2f);     // between min and max angles of 2 slits
            // Without tracking or the right root child nothing yields, so the remaining particles
            // spawn in the same frame.
            if((image && image.tracking) || (root && root.active == 5))
            {
                yield return new WaitForFixedUpdate();
            }
        }
    }

    private Vector3 getProbTrans()
    {
        float t = Random.value;
        float rando = Random.value * 10f;   // random value
        // asin(t) runs from 0 to π/2, so p lies between −0.25 and 0.25.
        float p = (0.5f) * ((2 * Mathf.Asin(t) / 3.14159f) - 0.5f);   // probability
        // Round(rando) is 0 to 10, so xamt falls within 0.5 of the even offsets −10…10, giving 11
        // fringes.
        float xamt = 2 * ((Mathf.Round(rando) + p) - 5);   // amount to be shifted

        // Hits land one unit before the screen, spread ±2 vertically.
        return transform.localPosition + Vector3.forward * (this.screenDistance - 1f) + Vector3.left * xamt + Vector3.up * (Random.value * 4f - 2f);
    }

    IEnumerator SpawnParticlesCoroutine()
    {
        yield return new WaitForSeconds(2f);
        for(int i = 0; i < 200; i++)
        {
            Transform particle = Instantiate(quantumPrefab, children).transform;
            particle.localPosition = getProbTrans();
            if((image && image.tracking) || (root && root.active == 5))
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    private void EmitQuantum()
    {
        EmitWaves(false);
        StartCoroutine(SpawnParticlesCoroutine());
    }

    private void EmitParticles()
    {
        StartCoroutine(EmitParticlesCoroutine());
    }

    /* public functions */

    public void Emit(int n)
    {
        StopAllCoroutines();
        intensity.SetActive(false);
        foreach (Transform child in children)
        {
            Destroy(child.gameObject);
        }
        // Any other n, such as 3 from Update, only clears.
        switch (n)
        {
            case 0:
                EmitParticles();
                break;
            case 1:
                EmitWaves(true);
                break;
            case 2:
                EmitQuantum();
                break;
        }
    }

    void Update()
    {                 
        if((image && !image.tracking) || (root && root.active != 5))
        {
            Emit(3);
        }
    }
}
