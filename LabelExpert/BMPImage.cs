namespace LabelExpert
{
    /// <summary>
    /// A monochrome BMP file made by ImageUtil, with its size in dots, for the printer-command path.
    /// </summary>
    class BMPImage
    {
        private byte[] m_data;
        private int m_height;
        private int m_width;

        public void setImageData(byte[] data) { m_data = data; }
        public byte[] getImageData() { return m_data; }
        public void setImageHeight(int height) { m_height = height; }
        public int getImageHeight() { return m_height; }
        public void setImageWidth(int width) { m_width = width; }
        public int getImageWidth() { return m_width; }
    }
}
