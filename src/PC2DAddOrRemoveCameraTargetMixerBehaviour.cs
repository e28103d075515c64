/*
 * Applies each clip's camera-target change once, at the frame where playback crosses the clip's
 * start. Every frame it reads the root playable's time. In play mode only, it adds or removes the
 * target of each input whose start is at or after the previous frame's time and before the current
 * time. It then stores the current time for the next frame.
 */
using UnityEngine;
using UnityEngine.Playables;
using Com.LuisPedroFonseca.ProCamera2D;

public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{
	private float _currentTime;

	public override void ProcessFrame(Playable playable, FrameData info, object playerData)
	{
		var inputCount = playable.GetInputCount ();

		var rootPlayable =  playable.GetGraph().GetRootPlayable(0);
		float time = (float)rootPlayable.GetTime();

		for (int i = 0; i < inputCount; i++)
		{
			ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i);
			PC2DAddOrRemoveCameraTargetBehaviour input = inputPlayable.GetBehaviour ();

			// For example, with a previous time of 1.9, a current time of 2.1 and a start of 2.0,
			// the change fires; on the next frame the previous time is 2.1, so it does not fire
			// again.
			if (Application.isPlaying && (_currentTime <= input.ClipStartTime && time > input.ClipStartTime))
			{
				if (input.action == PC2DAddOrRemoveCameraTarget.AddCameraTarget)
				{
					ProCamera2D.Instance.AddCameraTarget (input.cameraTarget);
				}
				else
				{
					ProCamera2D.Instance.RemoveCameraTarget (input.cameraTarget);
				}
			}
		}

		_currentTime = time;
	}
}
