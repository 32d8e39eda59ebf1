/*
 * Turns an Android application category into its enum member name for the eight listed categories,
 * and returns null for a null input or any other value.
 */
using Android.Content.PM;

namespace IxbeBex.Utilities;

public class AppCategoryUtilities
{
    public static string? AppCategoryToString(ApplicationCategories? appCategory)
    {
        if (appCategory is null)
        {
            return null;
        }
        else if (appCategory is ApplicationCategories.Game or
                 ApplicationCategories.Audio or
                 ApplicationCategories.Video or
                 ApplicationCategories.Image or
                 ApplicationCategories.Social or
                 ApplicationCategories.News or
                 ApplicationCategories.Maps or
                 ApplicationCategories.Productivity)
        {
            // ToString on the unwrapped enum gives the member name, so Game yields "Game".
            return appCategory.ToString();
        }
        else
        {
            return null;
        }
    } //EndFunc
} //EndClass
