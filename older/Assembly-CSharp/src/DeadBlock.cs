/*
 * A Block that takes 50 HP from any Player-layer object entering its trigger and plays a random
 * hit clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeadBlock : Block
{

    public List<AudioClip> hitBodyClips;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            RobotMember member = other.transform.parent.GetComponent<RobotMember>();
            member.DamageHP(50);

            // Random.Range with ints excludes the upper bound, so i is a valid index from 0 to
            // Count - 1.
            int i = Random.Range(0, hitBodyClips.Count);
            // The clip plays only when none is already sounding, so hits in quick succession do
            // not stack sounds.
            if (!audio.isPlaying)
                audio.PlayOneShot(hitBodyClips[i]);
        }
    }


}
