using System;
using System.Collections.Generic;
using QuaviNia.XTime.Site.Common.Public.Dtos;
using QuaviNia.XTime.Site.Enum;

namespace QuaviNia.XTime.Site.Enum
{
    public enum SceneCodeStatus
    {
        /// <summary>Issued, waiting for a signed-in user to write it off.</summary>
        Waiting = 0,

        /// <summary>Written off: its config holds the user id.</summary>
        WrittenOff = 1,

        /// <summary>Unknown or expired.</summary>
        Expired = 2
    }
}

namespace QuaviNia.XTime.Site.Common.Dtos
{
    /// <summary>The Redis key of a scene code.</summary>
    public class LoginScenesCacheKey
    {
        public string SceneCode { get; }

        public LoginScenesCacheKey(string sceneCode)
        {
            SceneCode = sceneCode;
        }

        public override string ToString() => "LoginScenes:" + SceneCode;
    }

    /// <summary>A scene code in Redis; Config is a JSON list of MysteryCodesConfigDto.</summary>
    public class MysteryCodesCacheItem
    {
        public string Code { get; set; }

        public SceneCodeStatus Status { get; set; }

        public string Config { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Common.Public.Dtos
{
    public class MysteryCodesConfigDto
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    public class MysteryCodesCreateDto
    {
        public List<MysteryCodesConfigDto> Config { get; set; } = new();
    }

    public class MysteryCodesDto : MysteryCodesCreateDto
    {
        public Guid Id { get; set; }

        public string Code { get; set; }
    }

    public class MysteryCodesCreateResponseDto : MysteryCodesDto
    {
    }

    public class CheckSceneCodeResponseDto
    {
        public string Code { get; set; }

        public SceneCodeStatus Status { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Common.App.Dtos
{
    public class MysteryCodesDto : Public.Dtos.MysteryCodesDto
    {
    }

    public class WriteOffSceneCodeRequestDto
    {
        public string Code { get; set; }
    }
}
