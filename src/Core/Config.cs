using System;
using System.Configuration;

namespace Home.Core;

/// <summary>
/// The profile the program runs under, read from its settings file.
/// </summary>
public class Config
{
    public enum ProfileType
    {
        Dev,
        Release
    }

    public static readonly Config Instance = new Config();

    public ProfileType Profile { get; set; } = (ProfileType)Enum.Parse(typeof(ProfileType), ConfigurationManager.AppSettings["Profile"]);
}
