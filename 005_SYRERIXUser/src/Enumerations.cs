/*
 * Numeric codes shared across the user module: protocol outcome, resource categories, SMS purpose
 * and login method. Every member has an explicit value, so each integer stays the same even if
 * members are reordered.
 */
namespace SYRERIX.User
{
    /// <summary>
    /// Protocol code
    /// </summary>
    public enum ProtocolCode
    {
        Failed = 0,
        Success = 1
    }

    /// <summary>
    /// Resource type
    /// </summary>
    public enum ResourceType
    {
        Case = 0,
        Video = 1,
        Img = 2,
        Music = 3,
        Song = 4,
        Lesson = 5,
        ReferenceSource = 6,
        ExtraResource = 7,
        CommentResource = 8,
        WordLibrary = 9,
        WordModules = 10
    }

    /// <summary>
    /// The sms type
    /// </summary>
    public enum SMS_Type
    {
        SignUp = 0, SignIn = 1, Binding = 2
    }

    public enum LoginType
    {
        Phone = 0, SMS = 1, QRCode = 2
    }
}
