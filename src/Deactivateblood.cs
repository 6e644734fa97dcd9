using UnityEngine;

public class Deactivateblood : MonoBehaviour
{
    private void OnEnable()
    {

        // Hides this object one scaled second after every enable, so re-enabling shows it again.
        Invoke("deactive", 1);

    }
    private void deactive()
    {
        this.gameObject.SetActive(false);
    }
}
