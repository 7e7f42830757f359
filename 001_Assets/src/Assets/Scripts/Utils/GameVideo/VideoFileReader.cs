/*
 * Plays back a replay file written as one JSON header line followed by lines that each hold a JSON
 * array of frames. StartRead resets state and runs ReadHeader on a worker thread, which unpacks a
 * zip if given, records where each line starts, parses the header and fills two frame buffers with
 * the first two blocks. GetVideoFrameAtPosition serves frames from the current buffer; when a
 * position runs past it, it swaps to the other buffer and refills the old one in the background.
 * GoToVideoFrameAtPosition reloads two blocks from the recorded offsets when a frame is not
 * buffered. File access from the worker threads locks on the shared stream.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace Assets.Scripts.Utils.GameVideo
{
    public static class VideoFileReader
    {
        /// <summary>
        /// Shared by the worker threads and used as their lock; it becomes null once closed or at
        /// end of file, which stops further buffer swaps.
        /// </summary>
        static Stream currentStream;
        static Action<int> onHeaderReadCallback;
        /// <summary>
        /// Number of frames that come before the current buffer; requested positions are made
        /// relative to it.
        /// </summary>
        static int skippedFramesCount;
        static string videoFilePath;
        /// <summary>
        /// File offsets just past each newline, so entry 0 is where the first frame block starts
        /// and each following entry is the next block; with a trailing newline the last entry is
        /// the end of the file.
        /// </summary>
        static List<long> videoFramePositions;
        static List<VideoFrame> videoFramesBuffer1;
        static List<VideoFrame> videoFramesBuffer2;

        /// <summary>
        /// Selects which of the two buffers is current; the other holds the next block.
        /// </summary>
        static bool isFirstBuffer = true;

        public static VideoHeader Header { get; private set; }

        public static void EndRead()
        {
            CloseStream();
        }

        /// <summary>
        /// Example: with skippedFramesCount 0 and a current buffer of 100 frames, position 130
        /// exceeds the buffer, drops to 30 and switches buffers, so frame 30 of the next block is
        /// returned and skippedFramesCount becomes 100. Positions before the current buffer or
        /// beyond the next one return null, and a call can itself switch buffers.
        /// </summary>
        public static VideoFrame GetVideoFrameAtPosition(int position)
        {
            VideoFrame videoFrame = null;
            position -= skippedFramesCount;
            if (position >= 0)
            {
                List<VideoFrame> currentBuffer = GetCurrentBuffer();
                if (currentBuffer != null)
                {
                    if (position >= currentBuffer.Count)
                    {
                        position -= currentBuffer.Count;
                        currentBuffer = GetNextBuffer();
                    }
                    if (currentBuffer != null && position < currentBuffer.Count)
                    {
                        videoFrame = currentBuffer[position];
                    }
                }
            }
            return videoFrame;
        }

        public static void GoToVideoFrameAtPosition(int position, Action<VideoFrame> onFrameLoaded)
        {
            // A null result means the frame is in neither buffer, so the blocks around it are read
            // on a new thread; otherwise the callback runs at once on the caller's thread.
            VideoFrame videoFrame = GetVideoFrameAtPosition(position);
            if (videoFrame == null)
            {
                new Thread(() =>
                {
                    try
                    {
                        lock (currentStream)
                        {
                            // Block index: frame 250 with 100 frames per block is block 2. When
                            // the index plus one reaches past the recorded offsets, it is clamped
                            // so that two offsets can still be read.
                            int startFrame = position/VideoHelper.FramesInBlock;
                            if (startFrame + 1 >= videoFramePositions.Count)
                            {
                                startFrame = videoFramePositions.Count - 2;
                            }
                            string block = ReadBlock(videoFramePositions[startFrame]);
                            if (!string.IsNullOrEmpty(block))
                            {
                                // Resetting the flag makes the two reads below fill buffer 1 and
                                // then buffer 2.
                                isFirstBuffer = true;
                                ReadVideoFramesBlock(block);
                                // An empty next block (the end) empties buffer 2 and keeps buffer 1 current.
                                ReadVideoFramesBlock(ReadBlock(videoFramePositions[startFrame + 1]));
                            }   
                            // Counts the frames before the loaded block, so the lookup below
                            // resolves the position within it.
                            skippedFramesCount = startFrame*VideoHelper.FramesInBlock;
                            videoFrame = GetVideoFrameAtPosition(position);
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.Log("GoToVideoFrameAtPosition error:" + e.GetBaseException().Message);
                    }
                    finally
                    {
                        // Runs on the worker thread, and receives null if loading failed.
                        if (onFrameLoaded != null)
                        {
                            onFrameLoaded(videoFrame);
                        }
                    }
                }).Start();
            }
            else
            {
                if (onFrameLoaded != null)
                {
                    onFrameLoaded(videoFrame);
                }
            }
        }

        /// <summary>
        /// Throws at once only if the file is missing; other failures surface through headerRead,
        /// which is called on the worker thread with the estimated frame count, or -1 when the file
        /// cannot be unpacked or opened.
        /// </summary>
        public static void StartRead(string zipFilePath, Action<int> headerRead)
        {
            if (!FileWrapper.Exists(zipFilePath))
            {
                throw new Exception(string.Format("File '{0}' does not exists!", zipFilePath));
            }
            CloseStream();
            isFirstBuffer = true;
            videoFramesBuffer2 = null;
            videoFramesBuffer1 = null;
            skippedFramesCount = 0;
            Header = null;
            videoFilePath = zipFilePath;
            onHeaderReadCallback = headerRead;
            new Thread(ReadHeader).Start();
        }

        /// <summary>
        /// Deleting before appending leaves only this call's text in the file.
        /// </summary>
        public static void WriteToLog(string logString)
        {
	        string logFileString = string.Format(@"C:\Chaos\error{0}.log", Options.Version.Replace(".", "_"));
	        FileWrapper.Delete(logFileString);
	        FileWrapper.AppendAllText(logFileString, logString);
        }

        static void CloseStream()
        {
            if (currentStream != null)
            {
                // Checked again under the lock because another thread may have closed the stream
                // in the meantime.
                lock (currentStream)
                {
                    if (currentStream != null)
                    {
                        currentStream.Close();
                        currentStream.Dispose();
                        currentStream = null;
                    }
                }
            }
        }

        /// <summary>
        /// A downloaded replay is a zip holding the replay file: it is unpacked beside the zip
        /// (same name, extension .cv), and that file is read.
        /// </summary>
        static void ExtractVideoFile()
        {
            if (!videoFilePath.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string extractedPath = Path.ChangeExtension(videoFilePath, ".cv");
            using (ZipArchive archive = ZipFile.OpenRead(videoFilePath))
            {
                // Only the first entry is extracted, overwriting any earlier .cv file; paths not
                // ending in .zip are read as they are.
                archive.Entries[0].ExtractToFile(extractedPath, true);
            }
            videoFilePath = extractedPath;
        }

        static List<VideoFrame> GetCurrentBuffer()
        {
            return isFirstBuffer ? videoFramesBuffer1 : videoFramesBuffer2;
        }
        
        static List<VideoFrame> GetNextBuffer()
        {
            if (currentStream != null)
            {
                lock (currentStream)
                {
                    if (currentStream != null)
                    {
                        // The frame count of the buffer being left is added to the skip count
                        // before the flag flips; LoadNextBuffer then refills that left buffer on
                        // its own thread.
                        skippedFramesCount += GetCurrentBuffer().Count;
                        isFirstBuffer = !isFirstBuffer;
                        new Thread(LoadNextBuffer).Start();

                        return GetCurrentBuffer();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the block at the stream's current position into the buffer that is not current,
        /// without flipping the flag; at end of file that buffer becomes null and the stream is
        /// closed.
        /// </summary>
        static void LoadNextBuffer()
        {
            if (currentStream != null)
            {
                lock (currentStream)
                {
                    if (currentStream != null)
                    {
                        string block = ReadNextBlockFromFile();
                        ReadVideoFramesBlock(block, false);
                    }
                }
            }
        }

        static void ParseHeader(string header)
        {
            try
            {
                // A parse failure leaves Header null, but the frame blocks are still read
                // afterwards.
                Header = JsonUtils.DeserializeJson<VideoHeader>(header);
            }
            catch (Exception e)
            {
                Header = null;
                UnityEngine.Debug.Log("Video header parse error:" + e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Reads from startIndex up to, but not including, the next newline or the end of the
        /// stream, leaving the stream just past that newline. Each byte becomes one char with no
        /// text decoding, and an empty result means end of file or an empty line.
        /// </summary>
        static string ReadBlock(long startIndex)
        {
            lock (currentStream)
            {
                var sb = new StringBuilder();
                currentStream.Position = startIndex;
                int c;
                do
                {
                    c = currentStream.ReadByte();
                    if (c == 10 || c == -1)
                    {
                        break;
                    }
                    sb.Append((char)c);
                } while (c != -1);
                return sb.ToString();
            }
        }

        static void ReadHeader()
        {
            // Counting starts at -1 so the header's newline is not counted as a block. Example: a
            // header and three blocks give four newlines, hence 3 blocks and an estimate of 300
            // frames, though the last block may hold fewer.
            int framesCount = -1;
            try
            {
                ExtractVideoFile();
                currentStream = new FileStream(videoFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                lock (currentStream)
                {
                    videoFramePositions = new List<long>();
                    int data;
                    do
                    {
                        data = currentStream.ReadByte();
                        if (data == 10)
                        {
                            videoFramePositions.Add(currentStream.Position);
                            framesCount ++;
                        }
                    } while (data != -1);
                    framesCount *= VideoHelper.FramesInBlock;
                    // The scan left the stream at its end; ReadBlock repositions it, and each read
                    // leaves it at the next line, so the two reads that follow get the first and
                    // second frame blocks.
                    string header = ReadBlock(0);
                    if (!string.IsNullOrEmpty(header))
                    {
                        ParseHeader(header);
                        string block1 = ReadBlock(currentStream.Position);
                        if (!string.IsNullOrEmpty(block1))
                        {
                            ReadVideoFramesBlock(block1);
                            ReadVideoFramesBlock(ReadBlock(currentStream.Position));
                        }
                    }
                }
            }
            catch (Exception e)
            {
	            UnityEngine.Debug.Log("ReadHeader error:" + e.GetBaseException().Message);
                CloseStream();
            }
            if (onHeaderReadCallback != null)
            {
                onHeaderReadCallback(framesCount);
            }
        }

        /// <summary>
        /// An empty read marks the end of the file and closes the stream, after which GetNextBuffer
        /// returns null.
        /// </summary>
        static string ReadNextBlockFromFile()
        {
            lock (currentStream)
            {
                string str = ReadBlock(currentStream.Position);
                if (string.IsNullOrEmpty(str))
                {
                    CloseStream();
                }
                return str;
            }
        }

        /// <summary>
        /// With switchBuffers the current slot is filled and the flag flips, so two calls from a
        /// reset state fill buffer 1 and then buffer 2 and leave buffer 1 current. Without it, the
        /// slot that is not current is filled and the flag stays. Empty or unparseable blocks store
        /// null.
        /// </summary>
        static void ReadVideoFramesBlock(string block, bool switchBuffers = true)
        {
            List<VideoFrame> frames = null;
            try
            {
                if (!string.IsNullOrEmpty(block))
                {
                    frames = JsonUtils.DeserializeJsonList<VideoFrame>(block);
                }
            }
            catch (Exception e)
            {
                frames = null;
                UnityEngine.Debug.Log("Video frame parse error:" + e.GetBaseException().Message);
            }
            if (switchBuffers)
            {
                if (isFirstBuffer)
                {
                    videoFramesBuffer1 = frames;
                }
                else
                {
                    videoFramesBuffer2 = frames;
                }
                isFirstBuffer = !isFirstBuffer;
            }
            else if (isFirstBuffer)
            {
                videoFramesBuffer2 = frames;
            }
            else
            {
                videoFramesBuffer1 = frames;
            }
        }
    }
}
