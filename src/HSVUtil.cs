/*
 * Converts colours between RGB and HSV. The RGB-to-HSV path works on channels in 0–255 and returns
 * hue in degrees within [0, 360), with saturation and value in 0..1. The HSV-to-RGB path takes
 * those ranges and builds a Unity Color with the given alpha.
 */
using System;
using System.Linq;

public struct HsvColor
{
    public double H; //between 0 and 360
    public double S; //0 to 1
    public double V; //0 to 1
}

public static class HSVUtil
{
    public static HsvColor ConvertRgbToHsv(UnityEngine.Color color)
    {
        // Scales the 0..1 channels up to 0..255 and truncates them to whole numbers before
        // converting.
        return ConvertRgbToHsv((int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
    }

    public static HsvColor ConvertRgbToHsv(double r, double b, double g)
    {
        double delta, min;
        double h = 0, s, v;

        min = Math.Min(Math.Min(r, g), b);
        v = Math.Max(Math.Max(r, g), b);
        delta = v - min;

        if (v == 0.0)
            s = 0;
        else
            s = delta / v;

        // Grey, black and white have no hue, so h is set to 360, which the final 360 - h turns
        // into 0.
        if (s == 0)
            h = 360.0;

        else
        {
            if (r == v)
                h = (g - b) / delta;
            else if (g == v)
                h = 2 + (b - r) / delta;
            else if (b == v)
                h = 4 + (r - g) / delta;

            h *= 60;

            // Red-dominant colours can give a negative angle, which is wrapped here. Pure red
            // (255,0,0) gives h = 0 * 60 = 0, which becomes 360, and the returned H is 0.
            if (h <= 0.0)
                h += 360;
        }


        // The value is divided by 255 to bring it back into 0..1.
        return new HsvColor
        {
            H = 360 - h,
            S = s,
            V = v / 255
        };
    }

    //takes hsvColor and alpha value to make a transparent hsv color
    public static UnityEngine.Color ConvertHsvToRgb(double h, double s, double v, float alpha)
    {
        double r, g, b;

        if (s == 0)
        {
            r = v;
            g = v;
            b = v;
        }
        else
        {
            //cache h because we want to preserve the original hue in case this is being used on a list of colors.
            double h2;
            // Maps 360 to 0 so the sector index below stays within 0..5.
            if (h == 360)
            {
                h2 = 0;
            }
            else
            {
                h2 = h / 60.0;
            }

            var i = (int)h2;
            var f = h2 - i;
            var p = v * (1.0 - s);
            var q = v * (1.0 - (s * f));
            var t = v * (1.0 - (s * (1.0 - f)));

            // Picks the sector of the hue wheel. For example, h=90, s=1, v=1 gives h2=1.5, i=1,
            // f=0.5, p=0 and q=0.5, so the result is r=0.5, g=1, b=0.
            switch (i)
            {
                case 0:
                    r = v;
                    g = t;
                    b = p;
                    break;
                case 1:
                    r = q;
                    g = v;
                    b = p;
                    break;
                case 2:
                    r = p;
                    g = v;
                    b = t;
                    break;
                case 3:
                    r = p;
                    g = q;
                    b = v;
                    break;
                case 4:
                    r = t;
                    g = p;
                    b = v;
                    break;
                default:
                    r = v;
                    g = p;
                    b = q;
                    break;
            }
        }

        return new UnityEngine.Color((float)r, (float)g, (float)b, alpha);
    }
}
