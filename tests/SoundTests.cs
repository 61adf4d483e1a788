/*
 * Checks the ACT and VOICE audio scripts on bare PLAYER objects: footstep looping, the jump, hit
 * and hurt rules, death sounds, immediate and queued speech, voice category names, and music
 * fading on death. Say sends Talk an object array of category, index and queue flag.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Scene
{
	static ACT Actor() { return Level.Act(new GameObject("PLAYER")); }

	static VOICE Voice() { return Level.Voice(new GameObject("PLAYER")); }

	static void Say(VOICE voice, string category, int index, bool queue)
	{
		voice.SendMessage("Talk", new object[] { category, index, queue });
	}

	[Fact]
	public void Job50_ActLoopsFootstepsAndPlaysDeath()
	{
		ACT act = Actor();
		act.SendMessage("ActingWalk");
		Run(1f);
		Assert.Same(act.Step, act.audio.clip);
		Assert.True(act.audio.isPlaying && act.audio.loop);
		act.SendMessage("ActingRun");
		Assert.Same(act.Run, act.audio.clip);
		Assert.True(act.audio.isPlaying);
		act.SendMessage("ActingStop");
		Assert.False(act.audio.isPlaying);
		act.SendMessage("Dead");
		Assert.Contains("Die", AudioSource.Started);
		Assert.Contains("Death", AudioSource.Started);
	}

	[Fact]
	public void Act_JumpHitAndHurtRules()
	{
		ACT act = Actor();
		AudioSource audio = act.audio;
		int cut = 0;
		// Of 200 jumps while running, between 50 and 150 replace the clip with Jump, so the
		// outcome is expected to vary from call to call.
		for (int i = 0; i < 200; i++)
		{
			act.SendMessage("ActingRun");
			act.SendMessage("ActingJump");
			if (audio.clip == act.Jump) cut++;
		}
		Assert.InRange(cut, 50, 150);
		while (audio.clip != act.Jump) act.SendMessage("ActingJump");
		act.SendMessage("ActingStop");
		act.SendMessage("ActingHit");
		Assert.Same(act.Jump, audio.clip);
		Assert.True(audio.isPlaying);
		audio.Stop();
		int hits = 0;
		// Hits alone are expected to play on 5 to 60 of 300 tries.
		for (int i = 0; i < 300; i++)
		{
			act.SendMessage("ActingHit");
			if (audio.isPlaying) hits++;
			audio.Stop();
		}
		Assert.InRange(hits, 5, 60);
		// Hurt plays nothing at once; after 0.25 s the Hit clip plays. While walking, Hurt leaves
		// the Step clip loaded.
		act.SendMessage("ActingHurt");
		Assert.False(audio.isPlaying);
		Run(0.25f);
		Assert.True(audio.isPlaying && audio.clip == act.Hit);
		act.SendMessage("ActingWalk");
		act.SendMessage("ActingHurt");
		Run(0.25f);
		Assert.Same(act.Step, audio.clip);
	}

	[Fact]
	public void Job51_VoiceTalksAtOnceOrQueues()
	{
		VOICE voice = Voice();
		// Affirmations plays AF 0 at once and QT 0 waits. RA 1, not queued and sent while a line
		// is playing, is dropped. QT 0 and then AF 1 follow at 1.1 s intervals.
		Say(voice, "Affirmations", 0, false);
		Say(voice, "QT", 0, true);
		Say(voice, "RA", 1, false);
		Say(voice, "AF", 1, true);
		Assert.Equal("AF 0", voice.audio.clip.name);
		Run(1.1f);
		Assert.Equal("QT 0", voice.audio.clip.name);
		Run(1.1f);
		Assert.Equal("AF 1", voice.audio.clip.name);
		Assert.DoesNotContain("RA 1", AudioSource.Started);
		// With AF 1 playing, Misc 0 is the clip 1.2 s later.
		Say(voice, "AF", 1, true);
		Say(voice, "Misc", 0, true);
		Run(1.2f);
		Assert.Equal("Misc 0", voice.audio.clip.name);
	}

	[Fact]
	public void Voice_NamesUnknownAndDeath()
	{
		VOICE voice = Voice();
		Say(voice, "Nonsense", 0, true);
		Assert.False(voice.audio.isPlaying);
		string[] names = { "Miscellaneous", "Misc", "Rhetorical Affirmations", "RA", "Rhetorical Questions", "RQ", "Affirmations", "AF", "Questions", "QT" };
		for (int i = 0; i < names.Length; i++)
		{
			voice.audio.Stop();
			Say(voice, names[i], 0, false);
			// names[i | 1] maps each even index to the next odd one; Miscellaneous and Misc both
			// play Misc 0.
			Assert.Equal(names[i | 1] + " 0", voice.audio.clip.name);
		}
		Say(voice, "Misc", 1, true);
		// Death stops the voice and discards the queued Misc 1.
		PLAYER.Die();
		Run(2f);
		Assert.False(voice.audio.isPlaying);
		Assert.DoesNotContain("Misc 1", AudioSource.Started);
	}

	[Fact]
	public void Job52_DeathFadesAudioOut()
	{
		var go = new GameObject("Music");
		go.SetActive(false);
		var music = go.AddComponent<AudioSource>();
		music.clip = Level.Clip("Music", 60f);
		// The fade starts disabled. One second after death the volume is between 0.4 and 0.6, and
		// by 2.1 s the music has stopped at volume 0 with the fade disabled again.
		go.AddComponent<AudioFadeOut>().enabled = false;
		go.AddComponent<DeathListener>();
		go.SetActive(true);
		music.Play();
		Run(1f);
		PLAYER.Die();
		Run(1f);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Run(1.1f);
		Assert.False(music.isPlaying);
		Assert.Equal(0f, music.volume);
		Assert.False(go.GetComponent<AudioFadeOut>().enabled);
	}
}
