namespace LANMETO.Engine
{
    /// <summary>
    /// The optical profile a device has read, and the lens centre worked out from it.
    /// </summary>
    public class LanmetoConfigInfo
    {
        /// <summary>
        /// Lens centre: the distance between the two lens centres, their offset from the screen
        /// bottom and the distance from lens to screen.
        /// </summary>
        public class Lenses
        {
            public float separation;
            public float offset;
            public float screenDistance;
        }

        LANMETOOpticalParameter_t parameter;
        float[] mosic;

        public void setParamter(LANMETOOpticalParameter_t opticalParam, float[] mosic)
        {
            parameter = opticalParam;
            this.mosic = mosic;
        }

        public Lenses GetEyeCenter()
        {
            Lenses lenses = new Lenses();
            lenses.separation = parameter.separation;
            lenses.offset = parameter.bottomOffset;
            lenses.screenDistance = parameter.screenDistance;
            return lenses;
        }
    }
}
