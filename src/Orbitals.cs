/*
 * Shows the orbitals for a typed electron count, filling subshells in shellOrder sequence. It
 * clears them while the image is lost or root shows another child.
 */
using UnityEngine;
using TMPro;

public class Orbitals : MonoBehaviour
{
    public GameObject[] shells;
    public Transform child;
    public TMP_InputField input;
    public DefaultTrackableEventHandler image;
    public Root root;

    /// <summary>
    /// Fills 1s 2s 2p 3s 3p 4s 3d, holding 2+2+6+2+6+2+10 = 30 electrons, which matches the clamp.
    /// </summary>
    private string shellOrder = "sspspsd";

    public void FillShell()
    {
        foreach(Transform oldOrbital in child)
        {
            Destroy(oldOrbital.gameObject);
        }
        // Empty or non-numeric input counts as 0; the value is clamped to 1 to 30 electrons.
        int.TryParse(input.text, out int n);
        n = Mathf.Clamp(n, 1, 30);
        int index = 0;
        // Example with 8 electrons: 1s takes 2, 2s takes 2 and 2p the last 4, creating two s
        // models and all three p models.
        while(n > 0)
        {
            switch(shellOrder[index])
            {
                case 's':
                    // Each electron decrements n, but only i = 0 spawns a model, so one model is
                    // made per orbital.
                    for(int i = 0; i < 2 && n > 0; n--, i++)
                    {
                        if(i < 1)
                        {
                            Transform orbital = Instantiate(shells[i], child).transform;
                            // Size grows with sequence position: index 0 gives 0.5 and index 3
                            // (3s) gives 2.
                            orbital.localScale = Vector3.one * (1f + index) * 0.5f;
                        }
                    }
                    break;
                case 'p':
                    for(int i = 0; i < 6 && n > 0; n--, i++)
                    {
                        if(i < 3)
                        {
                            Transform orbital = Instantiate(shells[1 + i], child).transform;
                            // p models use shells[1..3] at half the s size for the same index.
                            orbital.localScale = Vector3.one * (1f + index) * 0.5f / 2f;
                        }
                    }
                    break;
                case 'd':
                    for(int i = 0; i < 10 && n > 0; n--, i++)
                    {
                        if(i < 5)
                        {
                            // d models use shells[4..8], so shells needs at least nine entries.
                            Transform orbital = Instantiate(shells[4 + i], child).transform;
                            orbital.localScale = Vector3.one * (1f + index) * 0.5f / 2f;
                        }
                    }
                    break;
            }
            index++;
        }
    }
    
    void Update()
    {
        if((image && !image.tracking) || (root && root.active != 7))
        {
            foreach(Transform oldOrbital in child)
            {
                Destroy(oldOrbital.gameObject);
            }
            // Runs every frame while hidden, so typed input is cleared at once.
            input.text = string.Empty;
        }
    }
}
