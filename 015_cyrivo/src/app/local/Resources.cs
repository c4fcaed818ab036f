using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using drametro.repository;

namespace cyrivo.app.local {

  /// <summary>
  /// Die gemeinsamen Bilder in 16x16 und 32x32: die SVG-Bilder von drametro.repository (Repository.Shared),
  /// unter den Namen, mit denen dieses Programm sie aufruft, oder unter ihren eigenen.
  /// </summary>
  public sealed class Resources {
    static readonly Dictionary<string, string> _Names = new Dictionary<string, string> {
      { "Information", "help_information" }, { "Warning", "action_warning" }, { "Delete", "action_trash" },
      { "This", "coll_next" }, { "OK", "action_ok" }, { "Undo", "action_undo" }, { "3Points", "symbol_clock" } };

    class Nested {
      internal static readonly Resources _Instance = new Resources();
    }

    private Resources() { }

    public static Resources Shared => Nested._Instance;

    public SizedImages16x16 Images16x16 { get; } = new SizedImages16x16();
    public SizedImages32x32 Images32x32 { get; } = new SizedImages32x32();

    public abstract class SizedImages {
      readonly Size _Size;
      ImageCollection _ImageCollection;

      internal SizedImages( int size ) { _Size = new Size(size, size); }

      /// <summary>
      /// Null for a name without an image.
      /// </summary>
      public Image this[ string name ] {
        get {
          string key;
          return Repository.Shared.Svg.GetImage(_Names.TryGetValue(name, out key) ? key : name, _Size);
        }
      }

      /// <summary>
      /// Built once, with every image under the program's names.
      /// </summary>
      protected ImageCollection Collection {
        get {
          if (_ImageCollection == null) {
            _ImageCollection = new ImageCollection();
            foreach (string name in _Names.Keys) {
              Image img = this[name];
              if (img != null) { _ImageCollection.AddImage(img, name); }
            }
          }
          return _ImageCollection;
        }
      }
    }

    public sealed class SizedImages16x16 : SizedImages {
      internal SizedImages16x16() : base(16) { }
      public ImageCollection ImageCollection16x16 => Collection;
    }

    public sealed class SizedImages32x32 : SizedImages {
      internal SizedImages32x32() : base(32) { }
      public ImageCollection ImageCollection32x32 => Collection;
    }
  }
}
