/*
 * Builds a TimeLineManager from Track entries and checks its PlayableDirector children. It creates
 * one director per entry, named after the Track, and binds the animators to the timeline tracks
 * whose names match trackAnimationName and trackMovementName. Play and GetDuration look cinematics
 * up by the timeline asset's name. An unknown name logs a warning, gives a duration of 0 and
 * leaves the director paused.
 */
using Timeline;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

namespace Tests
{
    public class TimeLineManagerTests
    {
        /// <summary>
        /// Both tests call this within Play.Scene and read the directors only after that callback
        /// returns.
        /// </summary>
        private static TimeLineManager Manager(out Animator body, out Animator mover, out TrackAsset animation, out TrackAsset movement)
        {
            var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            // The timeline name deliberately differs from the Track name "Castle", so the tests
            // can tell which name the lookups use.
            timeline.name = "CastleLittle";
            // GetDuration is expected to report this fixed length of 2.
            timeline.fixedDuration = 2;
            animation = timeline.CreateTrack("Animation");
            movement = timeline.CreateTrack("Movement");
            body = new GameObject("Body").AddComponent<Animator>();
            mover = new GameObject("Mover").AddComponent<Animator>();
            var manager = new GameObject("Cinematics").AddComponent<TimeLineManager>();
            manager.cinematics = new[]
            {
                new Track
                {
                    name = "Castle", timeLine = timeline, isActive = true, trackAnimationName = "Animation",
                    trackMovementName = "Movement", animatorBinding = body, movementBinding = mover
                }
            };
            return manager;
        }

        [Fact]
        public void BuildsBoundDirectorsAndPlaysThemByTimelineName()
        {
            TimeLineManager manager = null;
            Animator body = null, mover = null;
            TrackAsset animation = null, movement = null, pipeMovement = null;
            Play.Scene(() =>
            {
                manager = Manager(out body, out mover, out animation, out movement);
                // A first track whose timeline has no animation stream.
                var pipe = ScriptableObject.CreateInstance<TimelineAsset>();
                pipeMovement = pipe.CreateTrack("Movement");
                // The Pipe entry is put first and has no Animation track and no animatorBinding.
                // Its director at index 0 still has its Movement track bound, so a missing
                // animation stream is tolerated.
                manager.cinematics = new[]
                {
                    new Track {name = "Pipe", timeLine = pipe, trackAnimationName = "Animation", trackMovementName = "Movement", movementBinding = mover},
                    manager.cinematics[0]
                };
            });

            var directors = manager.GetComponentsInChildren<PlayableDirector>();
            Assert.Same(mover, directors[0].GetGenericBinding(pipeMovement));
            // Directors follow cinematics order, so index 1 belongs to the Castle entry.
            var director = directors[1];
            Assert.Equal("Castle", director.name);
            Assert.Same(body, director.GetGenericBinding(animation));
            Assert.Same(mover, director.GetGenericBinding(movement));
            Assert.Equal(2, manager.GetDuration("CastleLittle"));
            manager.Play("CastleLittle");
            Assert.Equal(PlayState.Playing, director.state);
        }

        [Fact]
        public void UnknownNameWarnsWithNoDuration()
        {
            TimeLineManager manager = null;
            Play.Scene(() => manager = Manager(out _, out _, out _, out _));
            double duration = -1;
            var log = Play.Log(() =>
            {
                // "Castle" is only the Track name, not the timeline name, so this lookup fails.
                manager.Play("Castle");
                duration = manager.GetDuration("Castle");
            });
            Assert.Contains("Timeline: Castle not found!", log);
            // duration starts at -1, so 0 shows that GetDuration itself returned 0.
            Assert.Equal(0, duration);
            // The director stays paused, showing that the failed Play started nothing.
            Assert.Equal(PlayState.Paused, manager.GetComponentInChildren<PlayableDirector>().state);
        }
    }
}
