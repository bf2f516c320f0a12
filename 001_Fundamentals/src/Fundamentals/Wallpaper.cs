/*
 * Pairs a resized bitmap with its source file name; both properties store whatever they are given.
 */
using System.Drawing;

namespace Fundamentals
{
    class Wallpaper
    {
        private string name;
        private Bitmap image;


        public string Name
        {
            get { return name; }
            set { name = value; }
        }



        public Bitmap Image
        {
            get { return image; }
            set { image = value; }
        }
    }
}
