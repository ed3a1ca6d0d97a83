using System;

namespace Fenlato.UI.Framework.Helpers
{
    /// <summary>
    /// The path of the icon shown for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ImagePathAttribute : Attribute
    {
        public ImagePathAttribute(string imagePath)
        {
            ImagePath = imagePath;
        }

        public string ImagePath { get; }
    }
}
