// Stand-in for 2D Toolkit's sprites (tk2d): no clips or art exist here, so Play runs a clip for a fixed 0.5 s of engine time (measured in Update) and then calls animationCompleteDelegate once, letting the game's flows that wait for an animation go on.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	string spriteName;

	public bool SetSprite(string spriteName) { this.spriteName = spriteName; return true; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	const float ClipSeconds = 0.5f;

	public AnimationCompleteDelegate animationCompleteDelegate;
	public bool playAutomatically;

	string clipName;
	int frame;
	bool playing;
	float elapsed;

	public void Play() { Play(null); }

	public void Play(string name)
	{
		clipName = name;
		frame = 0;
		elapsed = 0f;
		playing = true;
	}

	public void Stop() { playing = false; }

	public void StopAndResetFrame() { Stop(); frame = 0; }

	public void SetFrame(int currFrame) { frame = currFrame; }

	void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		if (elapsed < ClipSeconds) return;
		playing = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, 0);
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	bool playing;

	public void Play() { playing = true; }

	public void Stop() { playing = false; }
}
