// Stand-in for the DOTween tweening library, which can't be had here. The game's scripts only name
// its namespace and call nothing in it.
namespace DG.Tweening {

	class DOTween {
	}
}
