// Stand-in for the community Vibration plugin (this machine has no vibrator: nothing happens).
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
    }
}
