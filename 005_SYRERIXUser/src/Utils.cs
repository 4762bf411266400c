/*
 * Converts between the app's enums and the strings the server expects in request bodies. Resource
 * types convert both ways, and SMS purposes convert one way.
 */
using System;

namespace SYRERIX.User
{
    public class Utils
    {
        /// <summary>
        /// Unlisted values give an empty string, which Api still sends as material_type.
        /// </summary>
        public static String ResourceTypeToString(ResourceType tag)
        {
            switch (tag)
            {
                case ResourceType.Case:
                    return "case";
                case ResourceType.Video:
                    return "video";
                case ResourceType.Img:
                    return "img";
                case ResourceType.Music:
                    return "music";
                case ResourceType.Song:
                    return "song";
                case ResourceType.Lesson:
                    return "lesson";
                // Here the wire strings differ from the enum names: ReferenceSource is
                // 'literature', ExtraResource is 'aux_source' and CommentResource is 'eva_source'.
                case ResourceType.ReferenceSource:
                    return "literature";
                case ResourceType.ExtraResource:
                    return "aux_source";
                case ResourceType.CommentResource:
                    return "eva_source";
                case ResourceType.WordLibrary:
                    return "word_library";
                case ResourceType.WordModules:
                    return "word_modular";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Inverse of ResourceTypeToString for the eleven listed strings. Matching is exact and
        /// case-sensitive.
        /// </summary>
        public static ResourceType ResourceStringToType(String typeString)
        {
            switch (typeString)
            {
                case "case":
                    return ResourceType.Case;
                case "video":
                    return ResourceType.Video;
                case "img":
                    return ResourceType.Img;
                case "music":
                    return ResourceType.Music;
                case "song":
                    return ResourceType.Song;
                case "lesson":
                    return ResourceType.Lesson;
                case "literature":
                    return ResourceType.ReferenceSource;
                case "aux_source":
                    return ResourceType.ExtraResource;
                case "eva_source":
                    return ResourceType.CommentResource;
                case "word_library":
                    return ResourceType.WordLibrary;
                case "word_modular":
                    return ResourceType.WordModules;
                default:
                    // Unknown, null or empty strings fall back to Case. So an unlisted type that
                    // ResourceTypeToString turned into '' comes back as Case.
                    return ResourceType.Case;
            }
        }

        /// <summary>
        /// Each value maps to an 'szt_'-prefixed purpose string. Api's UpdateInformation always
        /// sends the SignUp string.
        /// </summary>
        public static String SMSTypeToString(SMS_Type type)
        {
            switch (type)
            {
                case SMS_Type.SignUp:
                    return "szt_register";
                case SMS_Type.SignIn:
                    return "szt_login";
                case SMS_Type.Binding:
                    return "szt_bind";
                // Any other value gives 'szt_unknown' rather than throwing.
                default:
                    return "szt_unknown";
            }
        }
    }
}
