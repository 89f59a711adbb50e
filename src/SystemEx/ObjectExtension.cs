using System;
using System.IO;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace WELNEVEL.SystemEx.Extension.ObjectExtensions
{
    /// <summary>
    /// Extension methods for any object.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Throws ArgumentNullException named after the member in the expression when the object is null
        /// </summary>
        public static void ThrowIfNull(this object obj, Expression<Func<object>> expression)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(Property.GetPropertyName(expression));
            }
        }

        /// <summary>
        /// Returns a deep copy made through an XmlSerializer of the object's runtime type
        /// </summary>
        public static T XmlDeepClone<T>(this T obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
