using UnityEngine;

namespace AnimationContainersPMGUI
{
	/// <summary>
	/// Base for tweens that change a Transform over animationTime seconds. Subclasses implement
	/// MoveTo, and this class only supplies the elapsed seconds.
	/// </summary>
	public abstract class AnimationContainerPMGUI
	{
		/// <summary>
	    /// Current time in the game as elapsed time after the game started.
		/// </summary>
		protected float CurrentTime
		{
			get
			{
				// Any timeMode other than GameTime uses real time since startup, which keeps
				// running while Time.timeScale is zero.
				switch (timeMode)
				{
				case TimeMode.GameTime:
					return Time.time;
				default:
					return Time.realtimeSinceStartup;
				}
			}
		}

		/// <summary>
	    /// Starting time of this tweening animation.
		/// </summary>
		protected float startTime;

		/// <summary>
	    /// Time for this animation in seconds.
		/// </summary>
		protected float animationTime;

		/// <summary>
	    /// Easing method.
		/// </summary>
		protected EasePMGUI ease;

		/// <summary>
	    /// Transform object the tweening applies changes to.
		/// </summary>
		protected Transform transform;

		/// <summary>
	    /// Time measurement used for tweening.
		/// </summary>
		public TimeMode timeMode;

		/// <summary>
	    /// Tweens to specified time.
		/// </summary>
		public abstract bool MoveTo(float elapsedTime);

		protected AnimationContainerPMGUI(
			Transform transform, 
			float animationTime, 
			EasePMGUI ease)
		{
			this.transform = transform;
			this.animationTime = animationTime;
			this.ease = ease;
		}

		/// <summary>
	    /// Tweens to the next time according to the elapsed time after calling Start().
		/// </summary>
		public virtual bool MoveNext()
		{
			// Elapsed time is counted from the last Start() or Reset(). Before either is called,
			// startTime is 0, so the full time since startup is passed.
			return MoveTo(CurrentTime - startTime);
		}

		/// <summary>
	    /// Starts this tweening animation.
		/// </summary>
		public virtual void Start()
		{
			startTime = CurrentTime;
		}

		/// <summary>
	    /// Resets the tweening animation to the start values.
		/// </summary>
		public virtual void Reset()
		{
			// The clock restarts before jumping to time 0, so a later MoveNext continues from the
			// start values.
			startTime = CurrentTime;
			MoveTo(0);
		}
	}
}
