/*
 * A Timeline clip asset that turns its inspector-configured template into a playable. Create makes
 * a copy of the template. The copy then receives the clip's TimelineClip, which the track sets
 * beforehand, and the camera Transform, resolved from the exposed reference through the graph's
 * resolver.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[System.Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset
{
	public ExposedReference<Transform> cameraTarget;
	public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();

	public TimelineClip ClipReference { get; set; }

	public ClipCaps clipCaps { get { return ClipCaps.None; } }

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
		PC2DAddOrRemoveCameraTargetBehaviour clone = playable.GetBehaviour();
		clone.ClipReference = ClipReference;
		clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
		return playable;
	}
}
