// Stand-in for Mono.Android's Android.Manifest: the permission names the project asks for. Whether
// one is granted is read from the "permissions" list of the device file (HostDevice.IsGranted).
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
        }
    }
}
