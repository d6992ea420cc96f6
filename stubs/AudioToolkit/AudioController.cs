// Stand-in for the audio toolkit's AudioController: there is no sound here, so each call prints
// what would play or stop, one line each.
using System;

public static class AudioController
{
    public static void Play(string name, float volume = 1f, float delay = 0f, float startTime = 0f) => Console.WriteLine("sound: " + name);
    public static void PlayMusic(string name) => Console.WriteLine("music: " + name);
    public static void Stop(string name, float fadeOut = 0f) => Console.WriteLine("sound stopped: " + name);
    public static void StopMusic(float fadeOut = 0f) => Console.WriteLine("music stopped");
}
