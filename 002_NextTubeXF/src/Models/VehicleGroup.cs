/*
 * An observable collection of vehicles labelled with a platform name, so each platform's vehicles
 * form one named, change-notifying group.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NextTube.Common.Models.CustomApi;

namespace NextTube.XF.Models
{
    public class VehicleGroup : ObservableCollection<Vehicle>
    {
        public string PlatformName { get; set; }

        public VehicleGroup() : base() {  }

        public VehicleGroup(IEnumerable<Vehicle> collection) : base(collection) { }       
    }
}
