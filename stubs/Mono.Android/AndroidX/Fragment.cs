// Stand-in for AndroidX fragments (no Android here): a fragment's view is put into its container on commit.
using Android.App;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
	public class Fragment : Java.Lang.Object
	{
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity _host;

		public FragmentManager(Activity host) { _host = host; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(_host);
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly Activity _host;
		int _containerViewId;
		Fragment _fragment;

		internal FragmentTransaction(Activity host) { _host = host; }

		public FragmentTransaction Add(int containerViewId, Fragment fragment)
		{
			_containerViewId = containerViewId;
			_fragment = fragment;
			return this;
		}

		public int Commit()
		{
			// Runs at once in this stub, while AndroidX commits later and asynchronously.
			var container = (ViewGroup)_host.FindViewById(_containerViewId);
			var view = _fragment.OnCreateView(LayoutInflater.From(_host), container, null);
			if (view != null)
				container.AddView(view);
			return 0;
		}
	}
}
