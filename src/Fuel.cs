/*
 * A fuel pickup that refills the tank through GameController when a "Player"-tagged collider
 * enters its trigger, then chases that player while shrinking and deactivates itself after
 * TimeToGet seconds.
 */
using UnityEngine;
using System.Collections;

public class Fuel : MonoBehaviour {
    private Collider2D collider;
    private bool Getted;

    private Transform player;
    private float GetTime;
    private float Speed = 20f;
    private float TimeToGet = .3f;

    // Use this for initialization
    void Start () {
        Init();

        collider = GetComponent<Collider2D>();
    }

    public void Init() {
        Getted = false;
        gameObject.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == "Player") {
            player = other.transform;
            Getted = true;
            GetTime = Time.time;
            // The object deactivates after the same 0.3 s that the shrink in Update spans.
            StartCoroutine(SetStateAfter(TimeToGet, false));

            GameController.instance.FillTank();
        }
    }

    IEnumerator SetStateAfter(float time, bool state) {
        yield return new WaitForSeconds(time);

        gameObject.SetActive(state);
    }

    // Update is called once per frame
    void Update () {
        if(Getted && null != transform) {
            // Each frame covers Speed*deltaTime of the remaining gap, about a third at 60 fps, so
            // it eases toward a moving player.
            transform.position += (player.position - transform.position) * Speed * Time.deltaTime;
            // The lerp factor reaches 1 at TimeToGet, so the scale is zero by the time the object
            // deactivates.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Mathf.Clamp01((Time.time - GetTime) / TimeToGet));
        }
    }
}
