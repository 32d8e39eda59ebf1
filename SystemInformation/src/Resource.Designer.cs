#pragma warning disable 1591

namespace SystemInformation
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.3.3.31")]
public class Resource {
    static Resource() {
        global::Android.Runtime.ResourceIdManager.UpdateIdValues();
    }
    
    public class Integer {
        // aapt resource value: 0x7f090001
        public static int google_play_services_version = 2131165185;
        
        static Integer() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
    
    public class String {
        // aapt resource value: 0x7f0b0007
        public static int common_google_play_services_unknown_issue = 2131296263;
        
        static String() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
}
#pragma warning restore 1591
