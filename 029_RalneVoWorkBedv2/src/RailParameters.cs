namespace RalneVo.WorkBed.v2
{
    /// <summary>
    /// One rail of the bench: its size, overall dimensions, limits, stops and vacuum dispensers.
    /// </summary>
    public class RailParameters
    {
        public double Length;
        public double Height;
        public double OverallDimensionXneg;
        public double OverallDimensionXpos;
        public int ParkingArea;
        public double RailLimitXNeg;
        public double RailLimitXPos;
        public double PodLimitYNeg;
        public double PodLimitYPos;
        public int StopsPosition;
        public double YFirstVacuumDispenser;
        public double YStepVacuumDispenser;
        public double DiameterVacuumDispenser;
        public double YStepFirstVacuumDispenserFrontArea;
        public double OffsetXDisplay;
    }
}
