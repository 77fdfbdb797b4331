using mySystem.ui;
using UnityEngine;

namespace mySystem.resource
{
	/// <summary>
	/// BGM, sound effects and jingles over the clips that SoundMP3 loads. Each kind has one
	/// presenter (one sound at a time) and a volume 0..100. Nothing here outputs audio: the state
	/// (what plays, looped or not, since when, how loud) is kept for the game and the host.
	/// A jingle is a sound effect during which the BGM is muted (MyCanvas.setJingle).
	/// </summary>
	public class SoundManager
	{
		public const int SOUND_SE = 0;
		public const int SOUND_BGM = 1;

		/// <summary>One sound channel.</summary>
		public class AudioPresenter : MediaPresenter
		{
			public const int AUDIO_STOPPED = 0;
			public const int AUDIO_PLAYING = 1;
			/// <summary>Played to its end (or stopped while playing).</summary>
			public const int AUDIO_PAUSED = 2;

			private MediaSound sound_;
			private int index_ = -1;
			private bool loop_;
			private int state_ = AUDIO_STOPPED;
			private float startTime_;
			private int volume_ = 100;

			internal void play(MediaSound sound, int index, bool loop)
			{
				sound_ = sound;
				index_ = index;
				loop_ = loop;
				startTime_ = Time.realtimeSinceStartup;
				state_ = AUDIO_PLAYING;
			}

			internal void stop()
			{
				if (state_ == AUDIO_PLAYING)
				{
					state_ = AUDIO_PAUSED;
				}
			}

			/// <summary>Starts the same sound again from its beginning.</summary>
			internal void replay()
			{
				if (sound_ != null)
				{
					play(sound_, index_, loop_);
				}
			}

			internal int getIndex()
			{
				return state_ == AUDIO_PLAYING ? index_ : -1;
			}

			internal void setVolume(int volume)
			{
				volume_ = volume;
			}

			internal int getVolume()
			{
				return volume_;
			}

			/// <summary>AUDIO_PLAYING until a one-shot sound has run its clip's length.</summary>
			public int getState()
			{
				if (state_ == AUDIO_PLAYING && !loop_)
				{
					AudioClip clip = sound_ == null ? null : sound_.getSound() as AudioClip;
					float length = clip == null ? 0 : clip.length;
					if (Time.realtimeSinceStartup - startTime_ >= length)
					{
						state_ = AUDIO_PAUSED;
					}
				}
				return state_;
			}
		}

		private MediaSound[] se_;
		private MediaSound[] bgm_;
		private AudioPresenter sePresenter_ = new AudioPresenter();
		private AudioPresenter bgmPresenter_ = new AudioPresenter();
		private AudioPresenter jingle_ = null;

		/// <summary>The sound lists and the first SE and BGM volumes (0..100).</summary>
		public SoundManager(MediaSound[] se, MediaSound[] bgm, int seVolume, int bgmVolume)
		{
			se_ = se;
			bgm_ = bgm;
			sePresenter_.setVolume(seVolume);
			bgmPresenter_.setVolume(bgmVolume);
		}

		/// <summary>Volume for a settings level 0..5.</summary>
		public static int toVol(int level)
		{
			return level * 20;
		}

		public void setVol(int kind, int volume)
		{
			if (kind == SOUND_SE)
			{
				sePresenter_.setVolume(volume);
			}
			else if (kind == SOUND_BGM)
			{
				bgmPresenter_.setVolume(volume);
			}
		}

		public int getNowVolBgm()
		{
			return bgmPresenter_.getVolume();
		}

		/// <summary>The BGM channel.</summary>
		public AudioPresenter getAudioPresenter()
		{
			return bgmPresenter_;
		}

		/// <summary>Plays BGM index unless it is already playing; true if it was started.</summary>
		public bool playBgm(int index, bool loop)
		{
			return playBgm(index, loop, false);
		}

		/// <summary>restart: start it from the beginning even if it is already playing.</summary>
		public bool playBgm(int index, bool loop, bool restart)
		{
			if (!restart && bgmPresenter_.getState() == AudioPresenter.AUDIO_PLAYING && bgmPresenter_.getIndex() == index)
			{
				return false;
			}
			bgmPresenter_.play(bgm_[index], index, loop);
			return true;
		}

		public void stopBgm()
		{
			bgmPresenter_.stop();
		}

		public void playSe(int index)
		{
			playSe(index, false);
		}

		public void playSe(int index, bool loop)
		{
			sePresenter_.play(se_[index], index, loop);
		}

		public void stopSe()
		{
			sePresenter_.stop();
			if (jingle_ != null)
			{
				jingle_.stop();
			}
		}

		/// <summary>Plays SE index as a jingle: the BGM is muted until it has ended.</summary>
		public void playJingle(int index)
		{
			AudioPresenter jingle = new AudioPresenter();
			jingle.setVolume(sePresenter_.getVolume());
			jingle.play(se_[index], index, false);
			jingle_ = jingle;
			MyCanvas.setJingle(jingle);
		}

		/// <summary>The jingle now playing (null: none).</summary>
		public void setJingle(AudioPresenter jingle)
		{
			if (jingle == null && jingle_ != null)
			{
				jingle_.stop();
			}
			jingle_ = jingle;
		}

		/// <summary>Plays the last sound of the kind again from its beginning.</summary>
		public void replay(int kind)
		{
			if (kind == SOUND_BGM)
			{
				bgmPresenter_.replay();
			}
			else if (kind == SOUND_SE)
			{
				sePresenter_.replay();
			}
		}

		/// <summary>Stops every sound.</summary>
		public void removeAllElement()
		{
			bgmPresenter_.stop();
			sePresenter_.stop();
			setJingle(null);
		}
	}
}
