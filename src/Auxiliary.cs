using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace GenericLatticeNoiseAlgorithm
{
    public static class Auxiliary
    {
        /// <summary>
        /// Creates a jagged array of any depth, such as float[][][], with one length for each
        /// level: JaggedArray&lt;float[][]&gt;(4097, 4097) gives 4097 rows of 4097 floats.
        /// </summary>
        public static T JaggedArray<T>(params int[] lengths)
        {
            // Fills the level of the given type, then each of its elements one level down
            object CreateLevel(Type type, int level)
            {
                Array array = Array.CreateInstance(type.GetElementType(), lengths[level]);
                if (level + 1 < lengths.Length)
                {
                    for (int i = 0; i < lengths[level]; i++)
                    {
                        array.SetValue(CreateLevel(type.GetElementType(), level + 1), i);
                    }
                }
                return array;
            }

            return (T)CreateLevel(typeof(T), 0);
        }

        /// <summary>
        /// Copies the bitmap's pixels, as they are at the call, into a frozen image that WPF can
        /// show. The stream is read at once and closed, so nothing is left allocated.
        /// </summary>
        public static BitmapSource loadBitmap(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                stream.Position = 0;

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
