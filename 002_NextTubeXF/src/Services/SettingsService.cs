/*
 * Persists four user preferences (a good-lines flag and three integer intervals or limits) through
 * the injected ISettings store, keyed by each property's own name. Getters read the store on every
 * access and fall back to the matching Default property, so no setting value is held in this
 * class. Setters write to the store first and raise PropertyChanged only when that write reports
 * success. The Values properties build their option lists lazily on first read and reuse them
 * afterwards.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Prism.Mvvm;
using Plugin.Settings.Abstractions;
using NextTube.XF.Interfaces;

namespace NextTube.XF.Services {
  public class SettingsService : BindableBase, ISettingsService {

    /// <summary>
    /// Backing store for every persisted value; the fields below hold only the cached option lists.
    /// </summary>
    private readonly ISettings settings;

    private IEnumerable<int> maxTrainsPerPlatformValues;
    private IEnumerable<int> refreshArrivalsEveryXSecondsValues;
    private IEnumerable<int> updateLocationEveryXSecondsValues;

    public SettingsService(ISettings settings) {
      this.settings = settings;
    }

    public bool ShowGoodLinesDefault {

      get {
        return false;
      }

    }

    public bool ShowGoodLines {

      get {
        return this.settings.GetValueOrDefault(nameof(ShowGoodLines), ShowGoodLinesDefault);
      }

      set {
        // The local copy gives SetProperty an old value to compare against. PropertyChanged for
        // ShowGoodLines fires only if the store reported the write and the value differs, e.g.
        // true written over a stored false.
        var originalValue = this.ShowGoodLines;
        if (settings.AddOrUpdateValue(nameof(ShowGoodLines), value)) {
          this.SetProperty(ref originalValue, value);
        }
      }
    }

    public int MaxTrainsPerPlatformDefault {

      get {
        return 3;
      }

    }

    public int MaxTrainsPerPlatform {

      get {
        return this.settings.GetValueOrDefault(nameof(MaxTrainsPerPlatform),
            MaxTrainsPerPlatformDefault);
      }

      set {
        var originalValue = this.MaxTrainsPerPlatform;
        // Same write-then-notify pattern as ShowGoodLines. The key comes from nameof, so renaming
        // the property makes previously saved values unreachable and the default is returned
        // instead.
        if (settings.AddOrUpdateValue(nameof(MaxTrainsPerPlatform), value)) {
          this.SetProperty(ref originalValue, value);
        }
      }
    }

    public IEnumerable<int> MaxTrainsPerPlatformValues {

      get {
        // Created once on first read and cached. The setter does not check values against this
        // list, and the default 3 is one of its entries.
        return this.maxTrainsPerPlatformValues
            ?? (this.maxTrainsPerPlatformValues = new List<int> { 2, 3, 5, 10 });
      }

    }

    public int RefreshArrivalsEveryXSecondsDefault {

      get {
        return 30;
      }

    }

    public int RefreshArrivalsEveryXSeconds {

      get {
        return this.settings.GetValueOrDefault(nameof(RefreshArrivalsEveryXSeconds),
            RefreshArrivalsEveryXSecondsDefault);
      }

      set {
        var originalValue = this.RefreshArrivalsEveryXSeconds;
        if (settings.AddOrUpdateValue(nameof(RefreshArrivalsEveryXSeconds), value)) {
          this.SetProperty(ref originalValue, value);
        }
      }
    }

    public IEnumerable<int> RefreshArrivalsEveryXSecondsValues {

      get {
        return this.refreshArrivalsEveryXSecondsValues
            ?? (this.refreshArrivalsEveryXSecondsValues = new List<int> { 20,
              30, 45, 60, 90, 120 });
      }

    }

    public int UpdateLocationEveryXSecondsDefault {

      get {
        return 20;
      }

    }

    public int UpdateLocationEveryXSeconds {

      get {
        return this.settings.GetValueOrDefault(nameof(UpdateLocationEveryXSeconds),
            UpdateLocationEveryXSecondsDefault);
      }

      set {
        var originalValue = this.UpdateLocationEveryXSeconds;
        if (settings.AddOrUpdateValue(nameof(UpdateLocationEveryXSeconds), value)) {
          this.SetProperty(ref originalValue, value);
        }
      }
    }

    public IEnumerable<int> UpdateLocationEveryXSecondsValues {

      get {
        // The default of 20 is the second entry here, but any int can still be stored through the
        // setter.
        return this.updateLocationEveryXSecondsValues
            ?? (this.updateLocationEveryXSecondsValues = new List<int> { 15,
              20, 30, 45, 60, 90, 120 });
      }

    }

  }

}
