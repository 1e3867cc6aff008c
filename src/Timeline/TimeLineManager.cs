/*
 * Keeps one TimeLineManager and, in Awake, gives each configured Track its own child object with a
 * PlayableDirector playing the track's timeline. The animation and movement outputs of each
 * timeline are bound to the track's Animators by stream name. Play and GetDuration then find a
 * track by name and use its director.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Timeline
{
    public class TimeLineManager : MonoBehaviour
    {
        public Track[] cinematics;

        #region Singleton

        public static TimeLineManager intanceCinematic;

        private void Awake()
        {
            // The first instance is kept; any later one destroys its own object and returns before
            // building directors.
            if (intanceCinematic == null)
            {
                intanceCinematic = this;
            }
            else
            {
                Destroy(gameObject);
                return;
            }

            SetTracks();
        }

        #endregion

        #region Methods

        private void SetTracks()
        {
            foreach (Track track in cinematics)
            {
                GameObject playableHolder = new GameObject();
                // Passing true keeps the child's world position while it is parented here.
                playableHolder.transform.SetParent(transform, true);
                playableHolder.name = track.name;
                track.playableDirector = playableHolder.AddComponent<PlayableDirector>();
                track.playableDirector.playableAsset = track.timeLine;
                // From here the track goes by its timeline asset's name, which is what Play and
                // GetDuration compare against; the child object keeps the inspector name set
                // above.
                track.name = track.timeLine.name;
                track.playableDirector.playOnAwake = track.isAwake;
                track.playableDirector.enabled = track.isActive;
                IEnumerable<PlayableBinding> bindingsInTimeLine = track.playableDirector.playableAsset.outputs;
                // A missing stream name only leaves that binding unset: the movement binding is
                // still tried, and later tracks still get their directors.
                SetBindingAnimator(bindingsInTimeLine,track.playableDirector,track.trackAnimationName,track.animatorBinding);  //returns boolean if couldn´t find the playable binding in timeline
                SetBindingAnimator(bindingsInTimeLine,track.playableDirector,track.trackMovementName,track.movementBinding);
            }
        }

        /// <summary>
        /// Returns true when no output has the given stream name and false once the Animator is
        /// bound; SetTracks ignores the result.
        /// </summary>
        private bool SetBindingAnimator(IEnumerable<PlayableBinding> bindingsInTimeLine, PlayableDirector pd, string bindingName, Animator animator)
        {
            PlayableBinding bindingWithName = FindBindingByTrackName(bindingsInTimeLine, bindingName);
            // FirstOrDefault yields a default binding when nothing matches, and its source object
            // is null, which is how a missing name shows here.
            if (bindingWithName.sourceObject == null)
            {
                Debug.Log("there is no binding with this name: " + bindingName);
                return true;
            }

            pd.SetGenericBinding(bindingWithName.sourceObject, animator);
            return false;
        }

        private PlayableBinding FindBindingByTrackName(IEnumerable<PlayableBinding> pbinding, string trackName)
        {
            // With duplicate stream names the first output wins.
            return pbinding.FirstOrDefault(i => i.streamName == trackName);
        }

        public void Play(string trackName)
        {
            // Array.Find returns the first track with that name, or null when none matches.
            Track track = Array.Find(cinematics, t => t.name == trackName);
            if (track == null)
            {
                Debug.LogWarning($"Timeline: {trackName} not found!");
                return;
            }

            track.playableDirector.Play();
        }

        public double GetDuration(string trackName)
        {
            Track track = Array.Find(cinematics, t => t.name == trackName);
            if (track == null)
            {
                Debug.LogWarning($"Timeline: {trackName} not found!");
                // A missing name returns 0, the same as an empty timeline.
                return 0;
            }

            return track.playableDirector.duration;
        }
    }
    
    #endregion
    /// <summary>
    /// Inspector settings for one cinematic; playableDirector is overwritten in SetTracks.
    /// </summary>
    [Serializable]
    public class Track
    {
        [Header("Timeline´s name used")] public string name;

        [Header("Set Playable Director")] public TimelineAsset timeLine;
        public bool isAwake;
        public bool isActive;
        public PlayableDirector playableDirector;

        [Header("Tracks names in Timeline prefab")]
        public string trackAnimationName;

        public string trackMovementName;
        public string trackSoundName;

        [Header("Binding animator")] public Animator animatorBinding;

        [Header("Binding movement")]
        public Animator movementBinding;

        [Header("Binding sound")]
        public AudioClip audioBinding;
    }
}
