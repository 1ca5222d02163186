/*
 * Lets a projectile's particle effect outlive the projectile. ReattachSoon stops emission and,
 * after the particle system's main duration, restores the original parent, sibling position and
 * local offset and plays again. OnEnable performs the same reattachment at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyProjectileLinger : MonoBehaviour
{
    private Transform ogParent;
    ParticleSystem particles;
    float delay = 2;
    Vector3 localOffset;
    private void Awake()
    {
        ogParent = transform.parent;
        localOffset = transform.localPosition;
        particles = GetComponent<ParticleSystem>();
        // The default delay of 2 is always replaced by the particle duration here.
        delay = particles.main.duration;
    }

    private void OnEnable()
    {
        transform.parent = ogParent;
        // Being the first sibling keeps it at GetChild(0), where EnemyProjectile looks for it.
        transform.SetAsFirstSibling();
        transform.localPosition = localOffset;
    }

    public void ReattachSoon()
    {
        particles.Stop(true);
        StartCoroutine(ReattachAfter(delay));
    }

    void DidDMG()
    {
    }

    IEnumerator ReattachAfter(float after)
    {
        yield return new WaitForSeconds(after);
        transform.parent = ogParent;
        transform.SetAsFirstSibling();
        transform.localPosition = localOffset;
        particles.Play(true);
    }
}
