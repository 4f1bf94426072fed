namespace RalneVo.WorkBed.v2
{
    /// <summary>
    /// One kind of pod: how many there are, the sizes of the pod and of its base, its fulcrum,
    /// clamp and rotation.
    /// </summary>
    public class PodParameters
    {
        public int AvailablePods;
        public double Length;
        public double Height;
        public double BaseLength;
        public double BaseHeight;
        public double BaseXOffset;
        public double BaseYOffset;
        public int PodRotation;
        public double ShowedYOffset;
        public double OffsetYPodFulcrum;
        public double OffsetYBaseFulcrum;
        public bool Turnbuckle;
        public double DiameterArbor;
        public double DiameterClampingDisc;
        public double VacuumOffset;
        public double RotationStep;
        public double Length2;
        public double Height2;
        public double OffsetX2;
        public double OffsetY2;
        public double OffsetXPodFulcrum;
        public double OffsetXBaseFulcrum;
    }
}
