using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace RealFireSmoke
{
    public class RealFireLoopScript : MonoBehaviour
    {

        // Use To Apply The Desired Effect To Loop
        public GameObject chosenEffect;
        //Change int he inspecor for you loop time limit
        public float loopTimeLimit = 2.0f;


        // Use To Start the Coroutine
        void Start()
        {
            PlayEffect();
        }

        // Used To Trigger The Effect
        public void PlayEffect()
        {
            StartCoroutine("EffectLoop");
        }

        // Loop Call
        IEnumerator EffectLoop()
        {
            GameObject effectPlayer = Instantiate(chosenEffect, transform.position, transform.rotation);
            yield return new WaitForSeconds(loopTimeLimit);
            Destroy(effectPlayer);
            PlayEffect();
        }
    }
}
