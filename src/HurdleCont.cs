using UnityEngine;

/// <summary>
/// The ring script. Passing through a ring counts one collectable and spawns the next ring; the
/// level's last ring wins the race.
/// </summary>
public class HurdleCont : MonoBehaviour {

    public static int Collected;

    void OnTriggerEnter(Collider other)
    {
        JetSkiControls jetSki = other.GetComponent<JetSkiControls>();
        if (jetSki == null)
        {
            return;
        }
        Collected += 1;
        Destroy(gameObject);
        if (Collected == jetSki.LevelRings[MenuManager.CurrentLevel])
        {
            jetSki.MissionAccomplished = true;
        }
        else
        {
            jetSki.RingInstantiation();
        }
    }
}
