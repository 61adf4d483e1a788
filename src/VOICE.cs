/*
 * Plays voice lines on this object's AudioSource: Talk picks a clip by category and index and
 * plays it at once if the source is idle, or queues it if asked. Update plays queued clips in
 * order as the source goes idle. The player's death clears CanTalk, which halts the queue but not
 * direct playback from Talk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VOICE : MonoBehaviour
{
    public AudioClip[] Miscellaneous;
    public AudioClip[] RhetoricalAffirmations;
    public AudioClip[] RhetoricalQuestions;
    public AudioClip[] Affirmations;
    public AudioClip[] Questions;

    public bool CanTalk = true;

    private List<AudioClip> Queued = new List<AudioClip>();

    public static object[] Phrase = new object[3];

    /// <summary>
    /// Pairing += here with -= in OnDisable stops the static event from calling into a disabled or
    /// destroyed voice.
    /// </summary>
    private void OnEnable()
    {
        PLAYER.IDie += Freeze;
    }

    private void OnDisable()
    {
        PLAYER.IDie -= Freeze;
    } // Stop listening

    private void Freeze()
    {
        CanTalk = false;
    }

    /// <summary>
    /// Data must hold a category string, an int index and a bool queue flag, in that order; the
    /// unboxing casts throw on other types. Each category takes a full name or a short code, and an
    /// unknown category does nothing.
    /// </summary>
    public void Talk(object[] Data)
    {
        string Category = Data[0] as string;
        int Index = (int)Data[1];
        bool Queue = (bool)Data[2];

        if (Category == "Miscellaneous" || Category == "Misc")
        {
            // While a clip is playing, a line with Queue set to false is dropped.
            if (!gameObject.audio.isPlaying)
            {
                gameObject.audio.clip = Miscellaneous[Index];
                gameObject.audio.Play();
            }
            else if (Queue)
                Queued.Add(Miscellaneous[Index]);
        }

        if (Category == "Rhetorical Affirmations" || Category == "RA")
        {
            if (!gameObject.audio.isPlaying)
            {
                gameObject.audio.clip = RhetoricalAffirmations[Index];
                gameObject.audio.Play();
            }
            else if (Queue)
                Queued.Add(RhetoricalAffirmations[Index]);
        }

        if (Category == "Rhetorical Questions" || Category == "RQ")
        {
            if (!gameObject.audio.isPlaying)
            {
                gameObject.audio.clip = RhetoricalQuestions[Index];
                gameObject.audio.Play();
            }
            else if (Queue)
                Queued.Add(RhetoricalQuestions[Index]);
        }

        if (Category == "Affirmations" || Category == "AF")
        {
            if (!gameObject.audio.isPlaying)
            {
                gameObject.audio.clip = Affirmations[Index];
                gameObject.audio.Play();
            }
            else if (Queue)
                Queued.Add(Affirmations[Index]);
        }

        if (Category == "Questions" || Category == "QT")
        {
            if (!gameObject.audio.isPlaying)
            {
                gameObject.audio.clip = Questions[Index];
                gameObject.audio.Play();
            }
            else if (Queue)
                Queued.Add(Questions[Index]);
        }
    }

    void Update()
    {
        // After death the queue is kept, but nothing more is taken from it.
        if (!CanTalk) return;
        if (Queued.Count == 0) return;

        // At most one queued clip starts per frame, and only once the source has finished; e.g.
        // with A and B queued, B waits until A ends.
        if (!gameObject.audio.isPlaying)
            if (gameObject.audio.clip != Queued[0])
            {
                gameObject.audio.clip = Queued[0];
                gameObject.audio.Play();
                Queued.RemoveAt(0);
            }
            // A queued line that has just played is dropped rather than played again.
            else Queued.RemoveAt(0);
    }
}
