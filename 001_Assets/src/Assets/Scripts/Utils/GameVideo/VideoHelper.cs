/*
 * Records a replay while a game runs. StartVideoCapturing writes the header line to the file and
 * starts a background loop. About fifteen times a second, while capture is on and not paused, the
 * loop builds a VideoFrame from the helicopters in the scene and from the events the game has
 * queued since the last frame. Frames accumulate in memory, and each full block of FramesInBlock
 * is appended as one JSON line; StopVideoCapturing ends the loop and appends the remaining frames.
 * Capture starts paused, so nothing is recorded until Resume.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using Assets.Scripts.Utils.ObjectManagers.ProjectileManager;
using Assets.Scripts.World.Factories;
using Assets.Scripts.World.Players;

namespace Assets.Scripts.Utils.GameVideo
{
    public static class VideoHelper
    {
        /// <summary>
        /// The reader splits the file into blocks of this size too.
        /// </summary>
        public const int FramesInBlock = 100;
        /// <summary>
        /// Target frames per second; with integer division the loop's period is 1000/15 = 66 ms.
        /// </summary>
        public const int VideoFps = 15;
		/// <summary>
		/// Also the lock guarding the capture state; the event lists the game thread fills are
		/// locked on themselves.
		/// </summary>
		static readonly List<VideoFrame> VideoFrames = new List<VideoFrame>();
		static VideoHeader currentVideoHeader;
	    static bool isPaused;
	    static Thread threadCollectFrames;
	    static string videoFilePath;

	    static bool IsVideoCapturingStarted { get; set; }

		/// <summary>
		/// Taking the lock makes a flag change wait for any frame that is being collected.
		/// </summary>
		public static void Pause()
		{
            if (!isPaused)
            {
                lock (VideoFrames)
                {
                    if (!isPaused)
                    {
                        isPaused = true;
                    }
                }
            }
		}

		public static void Resume()
		{
            if (isPaused)
            {
                lock (VideoFrames)
                {
                    if (isPaused)
                    {
                        isPaused = false;
                    }
                }
            }
		}

		public static void StartVideoCapturing(string filePath, VideoHeader videoHeader)
		{
			lock (VideoFrames)
			{
				videoFilePath = filePath;
				currentVideoHeader = videoHeader;
				SaveHeader(videoHeader);
				// Clearing the queues drops events raised before recording, so the first frame
				// holds only new ones.
				PlayersRating.FrameMessages.Clear();
				PlayersRating.FrameRating = string.Empty;
				ProjectileFactory.FrameExplosions.Clear();
                ProjectileFactory.StartedAutoAimingRockets.Clear();
                IsVideoCapturingStarted = true;
			    Pause();
				StartVideoCapturingThread();
			}
		}

		public static void StopVideoCapturing()
		{
            IsVideoCapturingStarted = false;
            // The loop exits after its current sleep once the flag is false; if it has not
            // within 10 seconds it is let go. The join waits outside the lock, which the loop's
            // collection takes. The remaining partial block is then flushed.
            if (!threadCollectFrames.Join(TimeSpan.FromSeconds(10)))
            {
                StopVideoCapturingThread();
            }
            lock (VideoFrames)
            {
                SaveVideo();
                VideoFrames.Clear();
            }
		}

		/// <summary>
		/// Called under the VideoFrames lock. Example: the 100th frame triggers a write of all 100
		/// frames as one line and the list starts again empty, matching the reader's block size.
		/// </summary>
		static void AddFrame(VideoFrame videoFrame)
		{
			VideoFrames.Add(videoFrame);
			if (VideoFrames.Count >= FramesInBlock)
			{
				SaveVideo();
				VideoFrames.Clear();
			}
		}

		static void CollectFrameData()
		{
			lock (VideoFrames)
			{
				if (IsVideoCapturingStarted && !isPaused)
				{
					var videoFrame = new VideoFrame();
					CollectFrameHelicopters(videoFrame);
					CollectFrameMessages(videoFrame);
					CollectFrameExplosions(videoFrame);
				    CollectStartedAutoAimingRockets(videoFrame);
					CollectFrameRating(videoFrame);
					AddFrame(videoFrame);
				}
			}
		}

		/// <summary>
		/// Moves the queued explosions into the frame and empties the queue under the queue's own
		/// lock; the count test outside the lock only skips locking when nothing is queued.
		/// CollectFrameMessages and CollectStartedAutoAimingRockets follow the same pattern.
		/// </summary>
		static void CollectFrameExplosions(VideoFrame frame)
		{
			if (ProjectileFactory.FrameExplosions.Count > 0)
			{
				lock (ProjectileFactory.FrameExplosions)
				{
					frame.FrameExplosions.AddRange(ProjectileFactory.FrameExplosions);
					ProjectileFactory.FrameExplosions.Clear();
				}
			}
		}

		static void CollectFrameHelicopters(VideoFrame frame)
		{
			foreach (Helicopter chopper in PlayerFactory.HelicoptersInScene)
			{
                // Only helicopters that have a model and whose UserOrderNamber, as a string, is a
                // key of the header's Players are recorded; the rest are skipped in every frame.
                if (chopper.Model != null && currentVideoHeader.Players.ContainsKey(Parser.To<string>(chopper.UserOrderNamber, string.Empty)))
				{
                    var data = new HelicopterFrameData
                    {
                        Position = chopper.Transform.position,
                        CrossHairPoint = chopper.Model.CrossHairPoint, 
                        Rotation = chopper.Transform.rotation,
                        BodyRotation = chopper.Model.BodyObject.localRotation, 
                        Visible = chopper.Model.Visible, 
                        ShowDeathEffect = chopper.IsShowingDeathEffect, 
                        HelicopterModel = chopper.Model.Type, 
                        HelicopterSkin = chopper.Model.Skin, 
                        UserId = chopper.UserOrderNamber, 
                        IsFireBullet = chopper.IsFireBullet,
                        IsFireRocket = chopper.IsFireRocket
                    };
					frame.HelicopterFrameDatas.Add(data);
				}
			}
		}

		static void CollectFrameMessages(VideoFrame frame)
		{
			if (PlayersRating.FrameMessages.Count > 0)
			{
				lock (PlayersRating.FrameMessages)
				{
					frame.FrameMessages.AddRange(PlayersRating.FrameMessages);
					PlayersRating.FrameMessages.Clear();
				}
			}
		}

		/// <summary>
		/// A rating string is attached to the next frame only and then cleared, so frames between
		/// publications carry none.
		/// </summary>
		static void CollectFrameRating(VideoFrame frame)
		{
			if (!string.IsNullOrEmpty(PlayersRating.FrameRating))
			{
				frame.FrameRating = PlayersRating.FrameRating;
				PlayersRating.FrameRating = string.Empty;
			}
		}
        
        static void CollectStartedAutoAimingRockets(VideoFrame frame)
        {
            if (ProjectileFactory.StartedAutoAimingRockets.Count > 0)
            {
                lock (ProjectileFactory.StartedAutoAimingRockets)
                {
                    frame.StartedAutoAimingRockets.AddRange(ProjectileFactory.StartedAutoAimingRockets);
                    ProjectileFactory.StartedAutoAimingRockets.Clear();
                }
            }
        }

        /// <summary>
        /// Deleting first makes each recording start a fresh file with the header as its first
        /// line, which the reader parses from offset 0.
        /// </summary>
        static void SaveHeader(VideoHeader header)
        {
		    string headerStr = JsonUtils.SerializeToJson(header) + Environment.NewLine;
            FileWrapper.Delete(videoFilePath);
            FileWrapper.AppendAllText(videoFilePath, headerStr);
        }

		static void SaveVideo()
		{
            // If the file was removed during recording, frames are dropped rather than written
            // without a header; with no frames left no block is written.
            if (VideoFrames.Count > 0 && FileWrapper.Exists(videoFilePath))
		    {
		        string videoFramesStr = JsonUtils.SerializeToJson(VideoFrames) + Environment.NewLine;
                FileWrapper.AppendAllText(videoFilePath, videoFramesStr);
		    }
		}

		static void StartVideoCapturingThread()
        {
            StopVideoCapturingThread();
            
            // Clearing the field just before makes any earlier loop fail its identity check; this
            // loop keeps running only while it is the registered thread.
            threadCollectFrames = new Thread(o =>
            {
                try
                {
                    var stopwatch = new Stopwatch();
                    while (IsVideoCapturingStarted && threadCollectFrames == Thread.CurrentThread)
                    {
                        stopwatch.Reset();
                        stopwatch.Start();
                        CollectFrameData();
                        stopwatch.Stop();
                        // Example: a collection taking 10 ms sleeps for 56 ms; one taking over 66
                        // ms sleeps for 0, so the frame rate drops instead of the sleep going
                        // negative.
                        Thread.Sleep(Math.Max(1000/VideoFps - ((int)stopwatch.ElapsedMilliseconds), 0));
                    }
                }
                catch (Exception e)
                {
	                // Any exception ends the loop after being logged, and no more frames are
	                // collected until capturing is started again.
	                UnityBehaviour.WriteToLog(string.Format("StartVideoCapturingThread error:{0}", e.GetBaseException().Message), e.StackTrace);
                }
            });
            threadCollectFrames.Start();
        }

		static void StopVideoCapturingThread()
		{
            // A thread let go ends at its loop's next check, as it is no longer the capture thread.
			threadCollectFrames = null;
		}
	}
}
