/*
 * Turns an RGB triple into one integer colour index by arithmetic alone, with no lookup table. The
 * weakest channel picks one of three base values. The share of one of the other two channels and
 * the strength of the strongest channel add offsets to that base. Any result above 249 is pulled
 * down by 240.
 */
using System;

namespace BRASAREX.Dxf.AutoCad_Utilities
{
    public class ColorConverterTest
    {

            public int RgbToAciDxfColor(byte red, byte green, byte blue)
            {
                double colorInicialAci = 18;

                int redz = Convert.ToInt32(red);
                int greenz = Convert.ToInt32(green);
                int bluez = Convert.ToInt32(blue);

                // Comparisons are strict, so ties keep the earlier channel. For example, grey
                // (100,100,100) takes the red branch.
                int menor = redz;
                string leters = "R";

                if (greenz < menor) { menor = greenz; leters = "G"; }
                if (bluez < menor) { menor = bluez; leters = "B"; }

                int mayor = redz;
                string leter = "R";

                if (greenz > mayor) { mayor = greenz; leter = "G"; }
                if (bluez > mayor) { mayor = bluez; leter = "B"; }

                // The arithmetic is done in integers, so this gives 5 when the strongest channel
                // is 0 and 0 when it is 255. Doubling then gives an even offset from 0 to 10.
                double division = Math.Round((double)(5 * (255 - mayor) / 255));

                division *= 2;

                int menor0x = (menor == 0) ? 0 : 1;

                double division2 = 0;

                // Example: (255,128,0) makes blue the weakest channel. 8*128/383 gives 2, times 10
                // is 20, and adding that to base 10 with zero other offsets returns 30.
                if (leters == "B")
                {
                    int sum = greenz + redz;
                    // Both other channels are zero only when all three are zero, so black returns
                    // the initial 18 from every branch.
                    if (sum == 0) return (int)colorInicialAci;
                    division2 = Math.Round((double)(8 * greenz / sum));
                    colorInicialAci = 10;
                }

                if (leters == "G")
                {
                    int sum = redz + bluez;
                    if (sum == 0) return (int)colorInicialAci;
                    division2 = Math.Round((double)(8 * redz / sum));
                    colorInicialAci = 170;
                }

                if (leters == "R")
                {
                    int sum = bluez + greenz;
                    if (sum == 0) return (int)colorInicialAci;
                    division2 = Math.Round((double)(8 * bluez / sum));
                    colorInicialAci = 90;
                }

                division2 *= 10;
                colorInicialAci += division2 + division + menor0x;

                // The largest possible sum is 170+80+10+1 = 261, which wraps to 21.
                colorInicialAci = colorInicialAci > 249 ? colorInicialAci - 240 : colorInicialAci;

                return (int)Math.Round(colorInicialAci);
            }
    }
}
