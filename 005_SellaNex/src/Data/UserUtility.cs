/*
 * Maps an ImageType to its text form: FULL gives "full", and every other value, including
 * undefined ones, gives "thumb".
 */
namespace SellaNex.Data
{
    public static class UserUtility
    {
        public static string ImageTypeToStr(ImageType avatarType)
        {
            switch (avatarType)
            {
                case ImageType.FULL:
                    return "full";
                default:
                    return "thumb";
            }
        }
    }
}
