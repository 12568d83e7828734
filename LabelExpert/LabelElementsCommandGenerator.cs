/*
 * Turns a canvas's elements into printer command bytes through a PrinterGenerator chosen by
 * printer type. The constructor copies the DPI and label size from the canvas once, so later
 * changes on the canvas are not seen. The generator is created lazily by whichever method runs
 * first and then shared by both.
 */
using System;
using System.Collections.Generic;
using LabelExpert;

namespace LabelExpert
{
    class LabelElementsCommandGenerator
    {
        double DPI;
        double labelWidth;
        double labelHeight;

        List<BaseElement> list = null;
        string printerType = null;
        PrinterGenerator commandGenerator = null;

        public LabelElementsCommandGenerator(string printerType, Canvas canvas)
        {
            this.printerType = printerType;
            // Takes whatever AllElements returns at construction time.
            this.list = canvas.AllElements;
            DPI = canvas.CP.DPI;
            labelHeight = canvas.CP.LabelHeight;
            labelWidth = canvas.CP.LabelWidth;
        }

        public byte[] getPrinterCommand()
        {
            if (commandGenerator == null)
            {
                // Built from the DPI and label size captured in the constructor.
                commandGenerator = PrinterGenerator.getCommandGenerator(printerType, DPI, labelWidth, labelHeight);

                // An unknown printer type fails here with an exception instead of returning empty
                // bytes.
                if (commandGenerator == null)
                    throw new Exception("无法获取该类型的打印机转换器！");
            }
            return commandGenerator.getCommandBytes(list);
        }

        public byte[] getLabelInfoSet(float hOffset, float vOffset)
        {
            if (commandGenerator == null)
            {
                commandGenerator = PrinterGenerator.getCommandGenerator(printerType, DPI, labelWidth, labelHeight);

                if (commandGenerator == null)
                    throw new Exception("无法获取该类型的打印机转换器！");
            }
            // Offsets are passed straight through to the generator.
            return commandGenerator.getLabelSetInfo(hOffset, vOffset);
        }
    }

}
