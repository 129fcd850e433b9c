/*
 * Fades the Light on this object to zero over life seconds after Start, then destroys the object
 * when killAfterLife is set; without a Light, Start prints a message and Update does nothing.
 */
using UnityEngine;

namespace RealFireSmoke
{
    public class RealFireLightFade : MonoBehaviour
    {
        Light li;
        float initIntensity;

        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;

        // Use this for initialization
        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (gameObject.GetComponent<Light>())
            {
                // Each frame removes the deltaTime/life share of the starting intensity, e.g.
                // intensity 2 and life 0.2 at 0.02 s frames lose 0.2 a frame, reaching 0 after 10
                // frames.
                li.intensity -= (initIntensity * (Time.deltaTime / life));
                if (killAfterLife)
                {
                    if (li.intensity <= 0)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
    }
}
