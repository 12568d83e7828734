/*
 * Abstract base for turning a label's elements into printer command bytes: a factory picks the
 * subclass by printer name, the constructor fixes resolution and label size, and subclasses use
 * the protected helpers to map element rotation and millimetre position to dot coordinates and to
 * build byte and string output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace LabelExpert
{
    unsafe abstract class PrinterGenerator
    {
        protected double dpi;
        protected double labelWidth;
        protected double labelHeight;
        /// <summary>
        /// Dots per millimetre, e.g. 203 dpi gives about 7.99.
        /// </summary>
        protected double dotsPerMM;
        /// <summary>
        /// Size of one dot in millimetres, the inverse of dotsPerMM.
        /// </summary>
        protected double minSize;

        public abstract byte[] getLabelSetInfo(float hOffset, float vOffset);

        public abstract byte[] getCommandBytes(List<BaseElement> list);
        
        public PrinterGenerator(double dpi,double labelWidth,double labelHeight){
            this.dpi=dpi;
            this.labelHeight=labelHeight;
            this.labelWidth=labelWidth;
            this.dotsPerMM=dpi / 25.4;
            this.minSize=25.4 / dpi;
        }

        /// <summary>
        /// Get a specced label generator
        /// </summary>
        /// <param name="printerType"></param>
        /// <param name="dpi"></param>
        /// <param name="labelWidht"></param>
        /// <param name="labelHeight"></param>
        /// <returns></returns>
        public static PrinterGenerator getCommandGenerator(string printerType, double dpi, double labelWidht, double labelHeight)
        {
            // Only the exact, case-sensitive string SATO is recognised; any other name returns
            // null, which callers must handle.
            if ("SATO" == printerType)
            {
                return new SATOPrinterGenerator(dpi, labelWidht, labelHeight);
            }
            return null;
        }

        /// <summary>
        /// Get a element instance's rotation direction by its rotation value
        /// </summary>
        /// <param name="rotation"></param>
        /// <returns></returns>
        protected int getRotationDIR(int rotation)
        {
            if (0 == rotation)
            {
                return 0;
            }
            else if (-90 == rotation || 270 == rotation)
            {
                return 1;
            }
            else if (180 == rotation || -180 == rotation)
            {
                return 2;
            }
            else if (-270 == rotation || 90 == rotation)
            {
                return 3;
            }
            // Angles not listed, such as 45 or 360, fall back to 0, the unrotated direction.
            return 0;
        }

        /// <summary>
        /// Get real X,Y for a element being rotated
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected int[] getPosition(BaseElement element)
        {
            double left = element.Location.X;
            double top =  element.Location.Y;
            double myHeight =  element.Size.Height;
            double myWidth =  element.Size.Width;
            int rotationDir =getRotationDIR(element.Rotation);
            //1mm = dpi / 25.4

            double centerX = left + myWidth / 2;
            double centerY = top + myHeight / 2;

            double myX = left;
            double myY = top;

            // For rotated elements the anchor moves to a corner relative to the element's centre;
            // e.g. direction 1 with left 10, top 20, width 30, height 10 gives centre (25, 25), so
            // myX = 20 and myY = 40.
            if (rotationDir == 1)
            {//-90
                myY = (myWidth) / 2 + centerY;
                myX = centerX - myHeight / 2;
            }
            else if (rotationDir == 2)
            {//-180
                myY = centerY + myHeight / 2;
                myX = centerX + myWidth / 2;
            }
            else if (rotationDir == 3)
            {//-270
                myY = centerY - myWidth / 2;
                myX = centerX + myHeight / 2;
            }
            
            int[] pos = new int[2];
            // Casting truncates, so at 203 dpi an x of 20 mm becomes 159 dots, and negative
            // results are clamped to 0 below.
            int thisX= (int)(myX * this.dotsPerMM);
            int thisY= (int)(myY * this.dotsPerMM);
            pos[0] = thisX < 0 ? 0 : thisX;
            pos[1] = thisY < 0 ? 0 : thisY;
            return pos;
        }

        protected byte[] mergeArray(byte[] b1, byte[] b2)
        {
            byte[] result = new byte[b1.Length + b2.Length];
            b1.CopyTo(result, 0);
            b2.CopyTo(result, b1.Length);
            return result;
        }

        protected string leftFill(int length, string beFilled, string fillChar)
        {
            // Prepends until the length reaches the target, so leftFill(4, "7", "0") gives "0007"
            // and a string already that long comes back unchanged.
            while (beFilled.Length < length)
            {
                beFilled = beFilled.Insert(0, fillChar);
            }
            return beFilled;
        }
    }
}
