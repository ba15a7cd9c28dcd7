namespace LANMETO.Engine
{
    /// <summary>
    /// Optical profile of a viewer: field of view per side, lens separation, screen distance, the
    /// distortion coefficients per colour and the screen size.
    /// </summary>
    public struct LANMETOOpticalParameter_t
    {
        public float fov_left;
        public float fov_right;
        public float fov_top;
        public float fov_bottom;
        public float bottomOffset;
        public float separation;
        public float screenDistance;
        public int renderType;

        public float[] red_coff;
        public float[] blue_coff;
        public float[] green_coff;

        public float screen_width_physics;
        public float screen_height_physics;
        public int screen_width_pixels;
        public int screen_height_pixels;
    }
}
