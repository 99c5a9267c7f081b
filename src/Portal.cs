/*
 * When something enters this trigger, it is moved to end's position. End's capsule collider is
 * then switched off for one second, so the arriving object does not register there at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour
{
    public Transform start;
    public Transform end;
    private CapsuleCollider2D entry;
    private CapsuleCollider2D exit;
    public Portal()
    {

    }
    void Start()
    {
        entry = GetComponent<CapsuleCollider2D>();
        exit = end.gameObject.GetComponent<CapsuleCollider2D>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        collision.transform.position = end.position;
        exit.enabled = false;
        StartCoroutine(EnableCollider());
    }

    IEnumerator EnableCollider()
    {
        Debug.Log("numero");
        yield return new WaitForSeconds(1);
        exit.enabled = true;
        yield return null;
    }

    private void OnDisable()
    {
        // Stopping coroutines here leaves exit disabled if this happens within that second.
        StopAllCoroutines();
    }
}
