/*
 * Records from the default microphone into a non-looping 15-second clip at 44100 Hz and converts
 * samples to and from 16-bit byte pairs. Start must precede Stop, UseTime and CastAudioToByte,
 * since they read the clip and start time it sets. Device names are read once in the static
 * constructor and read again in Start when none were found.
 */
using UnityEngine;
using AOT;
using System;

namespace HotUpdate.Play
{
    public static class MicrophoneGet
    {
        public static AudioClip clip = null;//录音文件
        static string[] micArray;//设备名称数组

        static float time;//当前时间
        public const int RECORD_TIME = 15;//录音短句时长
        public const int RECORD_RATE = 44100;
        static MicrophoneGet()
        {
            micArray = Microphone.devices;
            if (micArray.Length == 0)
            {
                LogUtil.LogError("no mic device");
            }
        }
        public static bool hasDevice()
        {
            if (micArray.Length == 0)
            {

                return false;
            }
            return true;
        }
        public static void Start()
        {
            if (micArray.Length == 0)
            {
                micArray = Microphone.devices;
            }
            if (micArray.Length == 0)
            {
                LogUtil.LogError("no mic device");
                return;
            }
            // Null selects the default device; any recording in progress is ended first.
            Microphone.End(null);
            LogUtil.LogError("开始录音:" + Time.time.ToString());
            time = Time.time;
            clip = Microphone.Start(null, false, RECORD_TIME, RECORD_RATE);
        }

        public static AudioClip Stop()
        {
            if (micArray.Length == 0)
            {
                return null;
            }
            if (Microphone.IsRecording(null))
            {
                Microphone.End(null);
            }

            return clip;
        }
        public static float UseTime()
        {
            // Adds 0.05 s and caps at 15: 20 s elapsed returns 15.
            var time = Time.time - MicrophoneGet.time + 0.05f;
            if (time > RECORD_TIME)
            {
                time = RECORD_TIME;
            }
            return time;
        }
        public static byte[] CastAudioToByte(AudioClip clip)
        {
            // Fraction of the clip actually recorded: 6 s elapsed gives 6.05/15, about 266805 of
            // the 661500 samples.
            var sc = UseTime() / RECORD_TIME;
            float[] floatData = new float[(int)(clip.samples * sc)];
            clip.GetData(floatData, 0);

            int rescaleFactor = 32767;//converting to 16 bit
            byte[] outData = new byte[floatData.Length * 2];//两倍大小，存两份字节
            for (int i = 0; i < floatData.Length; i++)
            {
                byte[] byteArr = new byte[2];
                // Samples scale to ±32767 and truncate toward zero: 0.5 becomes 16383.
                byteArr = BitConverter.GetBytes((Int16)(floatData[i] * rescaleFactor));
                outData[i * 2] = byteArr[0];
                outData[i * 2 + 1] = byteArr[1];
            }
            if (outData == null || outData.Length <= 0)
            {
                LogUtil.LogError("GetClipData intData is null");
                return null;
            }
            return outData;
        }
        public static AudioClip CastByteToAudio(byte[] bts)
        {
            byte[] byteArr = new byte[2];

            // An odd trailing byte is ignored.
            float[] floatData = new float[bts.Length / 2];
            for (int i = 0; i < floatData.Length; i++)
            {
                byteArr[0] = bts[i * 2];
                byteArr[1] = bts[i * 2 + 1];
                float res = BytesToFloat(byteArr[0], byteArr[1]);
                floatData[i] = res;
            }
            // Mono at RECORD_RATE, so the bytes must come from a recording at that rate.
            AudioClip audioClip = AudioClip.Create("c", floatData.Length, 1, RECORD_RATE, false);
            audioClip.SetData(floatData, 0);
            return audioClip;
        }
        private static float BytesToFloat(byte firstByte, byte secondByte)
        {
            // convert two bytes to one float in the range -1 to 1
            int rescaleFactor = 32767;
            // Low byte first: 0xFF,0x7F gives 32767, so 1.0; 0x00,0x80 gives -32768, slightly
            // below -1.
            return (float)(short)(secondByte << 8 | firstByte) / rescaleFactor;
        }
    }
}
