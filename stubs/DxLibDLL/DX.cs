// Stand-in for the DX Library's .NET wrapper (DxLibDLL.DX), whose native Windows renderer cannot
// run here. It draws and plays nothing: it hands out handles, reads keys as lines "KEY [FRAMES]"
// from standard input, and prints the texts drawn in each frame to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DxLibDLL
{
    public static class DX
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_FONTTYPE_ANTIALIASING = 1;
        public const int DX_BLENDMODE_NOBLEND = 0;
        public const int DX_BLENDMODE_ALPHA = 1;
        public const int DX_PLAYTYPE_BACK = 1;
        public const int DX_PLAYTYPE_LOOP = 3;
        public const int KEY_INPUT_ESCAPE = 0x01;
        public const int KEY_INPUT_Z = 0x2C;
        public const int KEY_INPUT_X = 0x2D;
        public const int KEY_INPUT_LSHIFT = 0x2A;
        public const int KEY_INPUT_RSHIFT = 0x36;
        public const int KEY_INPUT_UP = 0xC8;
        public const int KEY_INPUT_LEFT = 0xCB;
        public const int KEY_INPUT_RIGHT = 0xCD;
        public const int KEY_INPUT_DOWN = 0xD0;

        static readonly Dictionary<string, int> KeyCodes = new Dictionary<string, int>
        {
            { "Z", KEY_INPUT_Z }, { "X", KEY_INPUT_X }, { "UP", KEY_INPUT_UP }, { "DOWN", KEY_INPUT_DOWN },
            { "LEFT", KEY_INPUT_LEFT }, { "RIGHT", KEY_INPUT_RIGHT }, { "ESCAPE", KEY_INPUT_ESCAPE },
            { "LSHIFT", KEY_INPUT_LSHIFT }, { "RSHIFT", KEY_INPUT_RSHIFT }, { "NONE", 0 }
        };

        static readonly object Lock = new object();
        static Queue<int[]> KeyQueue = new Queue<int[]>();  // {key, frames left}
        static bool bInputEnded;
        static int nLastHandle;
        static readonly HashSet<int> PlayingSounds = new HashSet<int>();
        static List<string> DrawnTexts = new List<string>();
        static string LastPrinted = "";
        static int nFrame;
        static string ArchiveKey;

        /// <summary>Starts reading the key script from the current standard input.</summary>
        public static int DxLib_Init()
        {
            TextReader Input = Console.In;
            var Queue = new Queue<int[]>();
            lock (Lock)
            {
                KeyQueue = Queue;
                bInputEnded = false;
                nFrame = 0;
                LastPrinted = "";
                DrawnTexts = new List<string>();
            }
            var Reader = new Thread(() => ReadKeys(Input, Queue)) { IsBackground = true };
            Reader.Start();
            return 0;
        }

        // A reader fills only the queue of its own DxLib_Init.
        static void ReadKeys(TextReader Input, Queue<int[]> Queue)
        {
            string Line;
            while ((Line = Input.ReadLine()) != null)
            {
                string[] Words = Line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int nKey, nFrames = 1;
                if (Words.Length == 0 || !KeyCodes.TryGetValue(Words[0].ToUpperInvariant(), out nKey)
                    || (Words.Length > 1 && !int.TryParse(Words[1], out nFrames)))
                {
                    continue;
                }
                lock (Lock) { Queue.Enqueue(new[] { nKey, nFrames }); }
            }
            lock (Lock) { bInputEnded |= Queue == KeyQueue; }
        }

        public static int DxLib_End() { return 0; }
        public static int ChangeWindowMode(int Flag) { return 0; }
        public static int SetMainWindowText(string WindowText) { return 0; }
        public static int SetWindowIconHandle(IntPtr Icon) { return 0; }
        public static int SetGraphMode(int Width, int Height, int ColorBitDepth) { return 0; }
        public static int SetDXArchiveKeyString(string KeyString) { ArchiveKey = KeyString; return 0; }

        /// <summary>
        /// The library reports a user closing the window; this stub instead gives 1 once standard
        /// input has ended and the last queued key has been used.
        /// </summary>
        public static int GetWindowUserCloseFlag(int StateResetFlag)
        {
            lock (Lock) { return bInputEnded && KeyQueue.Count == 0 ? 1 : 0; }
        }

        public static int CheckHitKey(int KeyCode)
        {
            // Only the entry at the front of the queue counts as pressed, so two keys are never
            // down together, unlike the library, which reads the real keyboard state.
            lock (Lock) { return KeyQueue.Count > 0 && KeyCode != 0 && KeyQueue.Peek()[0] == KeyCode ? 1 : 0; }
        }

        public static int ScreenFlip()
        {
            lock (Lock)
            {
                nFrame++;
                // Instead of showing the back screen, each flip counts one frame off the front key
                // and prints the drawn texts only when they differ from the last printed ones.
                if (KeyQueue.Count > 0 && --KeyQueue.Peek()[1] <= 0)
                {
                    KeyQueue.Dequeue();
                }
                string Block = string.Join(Environment.NewLine, DrawnTexts);
                DrawnTexts = new List<string>();
                if (Block != LastPrinted)
                {
                    LastPrinted = Block;
                    Console.Out.WriteLine("--- frame " + nFrame);
                    if (Block.Length > 0) Console.Out.WriteLine(Block);
                    Console.Out.Flush();
                }
            }
            return 0;
        }

        public static int GetNowCount() { return Environment.TickCount; }
        public static int WaitTimer(int WaitTime) { Thread.Sleep(WaitTime); return 0; }

        static int NewHandle() { lock (Lock) { return ++nLastHandle; } }
        static int LoadFile(string FileName)
        {
            return File.Exists(FileName.Replace('\\', '/')) ? NewHandle() : -1;
        }

        public static int LoadGraph(string FileName) { return LoadFile(FileName); }
        public static int LoadSoundMem(string FileName) { return LoadFile(FileName); }
        public static int MakeScreen(int SizeX, int SizeY) { return NewHandle(); }
        public static int MakeScreen(int SizeX, int SizeY, int UseAlphaChannel) { return NewHandle(); }
        public static int CreateFontToHandle(string FontName, int Size, int Thick, int FontType) { return NewHandle(); }
        public static int DeleteGraph(int GrHandle) { return 0; }
        public static int DeleteFontToHandle(int FontHandle) { return 0; }
        /// <summary>
        /// Every handle reports 800 by 600 here, whereas the library gives the loaded image's real
        /// size.
        /// </summary>
        public static int GetGraphSize(int GrHandle, out int SizeX, out int SizeY) { SizeX = 800; SizeY = 600; return 0; }

        public static int PlaySoundMem(int SoundHandle, int PlayType)
        {
            // A handle stays marked as playing until it is stopped, so CheckSoundMem keeps giving
            // 1 after a one-shot sound would have ended in the library.
            lock (Lock) { PlayingSounds.Add(SoundHandle); }
            return 0;
        }
        public static int StopSoundMem(int SoundHandle)
        {
            lock (Lock) { PlayingSounds.Remove(SoundHandle); }
            return 0;
        }
        public static int CheckSoundMem(int SoundHandle)
        {
            lock (Lock) { return PlayingSounds.Contains(SoundHandle) ? 1 : 0; }
        }
        public static int DeleteSoundMem(int SoundHandle) { return StopSoundMem(SoundHandle); }
        public static int ChangeVolumeSoundMem(int VolumePal, int SoundHandle) { return 0; }

        public static int GetColor(int Red, int Green, int Blue) { return (Red << 16) | (Green << 8) | Blue; }
        public static int SetDrawScreen(int DrawScreen) { return 0; }
        public static int ClearDrawScreen() { return 0; }
        public static int SetDrawBlendMode(int BlendMode, int BlendParam) { return 0; }
        public static int SetTransColor(int Red, int Green, int Blue) { return 0; }
        public static int DrawGraph(int x, int y, int GrHandle, int TransFlag) { return 0; }
        public static int DrawRectGraph(int DestX, int DestY, int SrcX, int SrcY, int Width, int Height,
            int GraphHandle, int TransFlag, int TurnFlag) { return 0; }
        public static int DrawRectGraphF(float DestX, float DestY, int SrcX, int SrcY, int Width, int Height,
            int GraphHandle, int TransFlag, int TurnFlag) { return 0; }
        public static int DrawBox(int x1, int y1, int x2, int y2, int Color, int FillFlag) { return 0; }

        public static int DrawStringToHandle(int x, int y, string String, int Color, int FontHandle)
        {
            lock (Lock) { DrawnTexts.Add(String); }
            return 0;
        }
        public static int DrawStringFToHandle(float x, float y, string String, int Color, int FontHandle)
        {
            return DrawStringToHandle((int)x, (int)y, String, Color, FontHandle);
        }
    }
}
