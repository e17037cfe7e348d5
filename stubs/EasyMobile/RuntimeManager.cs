// Stand-in for EasyMobile's RuntimeManager (its module setup is not rebuilt).
namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        public static void Init()
        {
            initialized = true;
        }

        public static bool IsInitialized()
        {
            return initialized;
        }
    }
}
