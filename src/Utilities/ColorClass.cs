/*
 * Hands out random colors that are neither too dark, too light nor too saturated and were not
 * handed out before, recording each in a shared list that starts with black and white; SetColor
 * adds a caller's color so GetColor won't repeat it.
 */
using System;
using System.Collections;
using System.Drawing;


namespace Utilities
{
    public static class ColorClass
    {
        internal static ArrayList list;
        internal static Random rand;

        static ColorClass()
        {
            list = new ArrayList();
            rand = new Random();
            list.Add(Color.Black);
            list.Add(Color.White);
        }

        public static Color GetColor()
        {
            // Next(255) returns 0 to 254, so no channel ever reaches 255.
            int R = rand.Next(255);
            int G = rand.Next(255);
            int B = rand.Next(255);
            Color c = Color.FromArgb(R, G, B);

            //明度、彩度
            float bri = c.GetBrightness();
            float sta = c.GetSaturation();
            // A rejected color triggers a fresh recursive draw until one passes.
            if (bri < 0.1 || bri > 0.8 || sta > 0.8) return GetColor();

            //既存色
            if (list.Contains(c)) return GetColor();
            list.Add(c);

            return c;
        }

        public static void SetColor(Color color)
        {
            // Rebuilding via ToArgb strips any known-color name, so a named color equals its
            // FromArgb counterpart in the list check.
            if (! list.Contains(color = Color.FromArgb(color.ToArgb()))) list.Add(color);
        }
    }
}
