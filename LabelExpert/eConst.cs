/*
 * Two static reciprocal conversion factors; multiplied together they give about 1.
 */
namespace LabelExpert
{
    public class eConst
    {
        public eConst()
            : base()
        {
        }

        public static float unit_to_pixel = 3.7795277f;
        public static float pixel_to_unit = 0.26458332f;

    }
}
