namespace QuaviNia.XTime.Site.WeChat.MiniProgram.App.Dtos;

/// <summary>AppId picks the mini program among the third-party app configs; the first one when empty.</summary>
public class UserPhoneRequestDto
{
    public string AppId { get; set; }

    /// <summary>The phone code that the mini program got from the user.</summary>
    public string Code { get; set; }
}

public class MiniProgramQRCodeUnlimitRequest
{
    public string AppId { get; set; }

    public string Scene { get; set; }

    public string Page { get; set; }
}

public class CgibinGetPhoneNumberResponse
{
    public string PhoneNumber { get; set; }

    public string PurePhoneNumber { get; set; }

    public string CountryCode { get; set; }
}
