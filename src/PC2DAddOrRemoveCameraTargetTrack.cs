/*
 * A track for camera-target clips. Before creating its mixer, it gives each clip asset its own
 * TimelineClip, so that the behaviours can read the start time and rename the clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(1f, 0f, 0.3403339f)]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
	public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
	{
		foreach (TimelineClip clip in GetClips())
		{
			PC2DAddOrRemoveCameraTargetClip asset = clip.asset as PC2DAddOrRemoveCameraTargetClip;
			if (asset != null)
			{
				asset.ClipReference = clip;
			}
		}
		return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create(graph, inputCount);
	}
}
