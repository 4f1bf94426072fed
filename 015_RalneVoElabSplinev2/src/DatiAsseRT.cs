/*
 * Holds six doubles for one axis: dsInt, ddsInt and dddsInt, plus the same three with the Rap
 * suffix. Each has a plain get/set property. The struct declares no constructor, so every value
 * starts at 0 until it is set.
 */
namespace RalneVo.ElabSpline.v2
{
  struct DatiAsseRT
  {
    private double _dsInt;
    private double _ddsInt;
    private double _dddsInt;
    private double _dsRap;
    private double _ddsRap;
    private double _dddsRap;
    public double dsInt
    {
      get { return _dsInt; }
      set { _dsInt = value; }
    }
    public double ddsInt
    {
      get { return _ddsInt; }
      set { _ddsInt = value; }
    }
    public double dddsInt
    {
      get { return _dddsInt; }
      set { _dddsInt = value; }
    }
    public double dsRap
    {
      get { return _dsRap; }
      set { _dsRap = value; }
    }
    public double ddsRap
    {
      get { return _ddsRap; }
      set { _ddsRap = value; }
    }
    public double dddsRap
    {
      get { return _dddsRap; }
      set { _dddsRap = value; }
    }
  }
}
