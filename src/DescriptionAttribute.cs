using System;

/// <summary>
/// Inspector description of a field: the project's own, so files without System.ComponentModel
/// can use [Description("...")].
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class DescriptionAttribute : Attribute
{
    public DescriptionAttribute(string description)
    {
    }
}
