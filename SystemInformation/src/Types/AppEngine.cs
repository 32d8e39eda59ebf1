using System.ComponentModel;

namespace SystemInformation.Types
{
    /// <summary>
    /// Unknown is first, so an unset AppEngine value (0) reads as Unknown. Values are matched by
    /// their position, so new engines go at the end.
    /// </summary>
    public enum AppEngine
    {
        /// <summary>
        /// Unknown game engine
        /// </summary>
        Unknown,

        /// <summary>
        /// Unreal
        /// </summary>
        Unreal,

        /// <summary>
        /// Unity
        /// </summary>
        Unity,

        /// <summary>
        /// Cocos2d-x
        /// </summary>
        [System.ComponentModel.Description("Cocos2d-x")]
        Cocos2dx,

        /// <summary>
        /// Adobe Air
        /// </summary>
        [System.ComponentModel.Description("Adobe Air")]
        AdobeAir,

        /// <summary>
        /// YoyoGames / Game Maker Studion
        /// </summary>
        YoYo,

        /// <summary>
        /// Xamarin
        /// </summary>
        Xamarin,

        /// <summary>
        /// Appcelerator
        /// </summary>
        Appcelerator,

        /// <summary>
        /// Apache Cordova
        /// </summary>
        Cordova,

        /// <summary>
        /// Qt
        /// </summary>
        Qt,

        /// <summary>
        /// Corona SDK
        /// </summary>
        Corona,

        /// <summary>
        /// Marmalade
        /// </summary>
        Marmalade,

        /// <summary>
        /// Codename One
        /// </summary>
        [System.ComponentModel.Description("Codename One")]
        CodenameOne,

        /// <summary>
        /// Andromo
        /// </summary>
        Andromo,

        /// <summary>
        /// React Native
        /// </summary>
        [System.ComponentModel.Description("React Native")]
        ReactNative,
    }
}
