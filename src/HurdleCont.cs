using UnityEngine;

/// <summary>
/// The ring script. Passing through a ring counts one collectable and spawns the next ring; the
/// level's last ring wins the race.
/// </summary>
public class HurdleCont : MonoBehaviour {

    public static int Temp;

    void OnTriggerEnter(Collider other)
    {
        JetSkiControls jetSki = other.GetComponent<JetSkiControls>();
        if (jetSki == null)
        {
            return;
        }
        Temp += 1;
        Destroy(gameObject);
        if (Temp == jetSki.LevelRings[MenuManager.CurrentLevel])
        {
            jetSki.MissionAccomplished = true;
        }
        else
        {
            jetSki.RingInstantiation();
        }
    }
}
