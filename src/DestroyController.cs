/*
 * Handles one thrown object: it plays its bonus sound on spawn and removes itself after five
 * seconds if untouched. A Tool trigger smashes it once, swapping the whole mesh for the smashed
 * version, scoring a point and applying the effect for its tag; reaching the GameOverZone ends the
 * game only for plain Item objects.
 */
using UnityEngine;

public class DestroyController : MonoBehaviour
{
    public GameObject smashedItem;
    public MeshRenderer fullItemMesh;
    public Collider fullItemCollider;
    public Rigidbody fullItemRB;
    public GameObject startItemFx;
    public AudioClip bonusSound;
    public AudioClip smashSound;
    public bool isSmashed;

    void Start()
    {
        if (bonusSound != null)
            AudioController.Instance.PlayAudio(bonusSound);
        isSmashed = false;
        Destroy(gameObject, 5);
    }

    public void SmahsItem()
    {
        // The flag makes repeated Tool hits score only once.
        if (!isSmashed)
        {
            isSmashed = true;
            if (bonusSound != null)
                AudioController.Instance.StopAudio();
            if (startItemFx != null)
                startItemFx.SetActive(false);
            ScoreManager.Instance.AddPoint();
            smashedItem.SetActive(true);
            fullItemMesh.enabled = false;
            fullItemCollider.enabled = false;
            fullItemRB.isKinematic = true;
            switch (gameObject.tag)
            {
                case "Clock":
                    {
                        GameManager.Instanse.timeManager.EnableSlowmotion();
                    }
                    break;
                case "Bomb":
                    {
                        // A Bomb ends the game one second later, through the GameManager so that it
                        // still comes if this object is removed first; the tool is disabled at once
                        // so nothing more is smashed meanwhile.
                        GameManager.Instanse.Invoke("GameOver", 1.0f);
                        GameManager.Instanse.toolController.enabled = false;
                    }
                    break;
                case "Star":
                        MoneyManager.Instance.PlusMoney(10);
                    break;
            }
            AudioController.Instance.PlayAudio(smashSound);
            // Both this and the five-second call from Start stay scheduled; the object is removed
            // at whichever comes first.
            Destroy(gameObject, 2);
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Tool")
        {
            SmahsItem();
        }
        if (collision.gameObject.tag == "GameOverZone" && gameObject.tag == "Item")
        {
            GameManager.Instanse.GameOver();
        }
    }

    void GameOver()
    {
        GameManager.Instanse.GameOver();
    }
}
