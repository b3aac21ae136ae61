using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Counted in FixedUpdate steps. 20 steps is about 0.4 s at the default timestep.
    /// </summary>
    int Timer; // timer for the smoke to break for a little

    public void Confetti()
    {
        GameObject.Find("Smoke").GetComponent<ParticleSystem>().Stop(); //kill the smoke
        // Clear removes smoke particles already alive, so the confetti plays on a clear case.
        GameObject.Find("Smoke").GetComponent<ParticleSystem>().Clear(); //clear the smoke
        GameObject.Find("Confetti").GetComponent<ParticleSystem>().Play(); //play confetti
        Timer = 20; //set the timer so the smoke wont burst for a second
    }

    private void FixedUpdate()
    {
        if (Timer > 0)
        {
            Timer--;
        }
        else
        {
            // The isPlaying check stops Play from restarting the smoke on every step.
            if (!GameObject.Find("Smoke").GetComponent<ParticleSystem>().isPlaying)//at the end of the timer start playing the smoke again
            {
                GameObject.Find("Smoke").GetComponent<ParticleSystem>().Play();
            }
        }
    }
}
