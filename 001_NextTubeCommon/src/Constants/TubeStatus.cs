/*
 * Fixed status and destination texts; the departure converter compares against CheckFrontOfTrain
 * ignoring case and puts CheckFrontOfVehicle in its place.
 */
namespace NextTube.Common.Constants
{
    public static class TubeStatus
    {
        public static string GoodService => "Good Service";

        public static string ServiceClosed => "Service Closed";

        public static string CheckFrontOfTrain => "Check front of train";

        public static string CheckFrontOfVehicle => "Check front of vehicle";
    }
}
