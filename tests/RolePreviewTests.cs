/*
 * Checks the role preview: setRole mounts copies of a role and a board, and the show animation
 * sits frozen near its start until playOnce lets it run through once. Each test empties the engine
 * loop, builds the preview with its board prefab and steps one frame. Tests poll
 * updatePlayingAnimation after frames and expect it to be true only on the call that finds the
 * clip's end.
 */
using UnityEngine;
using Xunit;

public class RolePreviewTests {

	private Role3DActionManager preview;
	private GameObject boardPrefab;

	public RolePreviewTests(){
		EngineLoop.clear ();
		preview = Scenes.rolePreview (out boardPrefab);
		Scenes.frames (1);
	}

	/// <summary>
	/// The stub Animation's indexer makes the state on first use and throws if the first child has
	/// no clip named jump.
	/// </summary>
	private AnimationState jump(){
		return preview.roleParent.GetChild (0).GetComponent<Animation> () ["jump"];
	}

	[Fact]
	public void setRoleMountsNewCopiesOfTheRoleAndBoardWithTheBoardOnActionShow(){
		preview.setRole (1, boardPrefab);
		preview.setRole (0, boardPrefab);
		Assert.Equal (2, preview.roleParent.childCount);
		Transform role = preview.roleParent.GetChild (1);
		Assert.Equal ("Role0", role.gameObject.name);
		Assert.NotSame (preview.roles [0], role.gameObject);
		Transform board = role.GetChild (0).GetComponent<PlayerPart> ().boardParent.GetChild (0);
		Assert.Same (role.GetChild (0).GetChild (0), board.parent);
		// 8 is the index of ActionShow in the stub's layer table. The board's child 1 takes it
		// too, while its grandchild keeps 0, and neither the prefab nor the role template is
		// changed.
		Assert.Equal (8, board.gameObject.layer);
		Assert.Equal (8, board.GetChild (1).gameObject.layer);
		Assert.Equal (0, board.GetChild (1).GetChild (0).gameObject.layer);
		Assert.Equal (0, boardPrefab.layer);
		Assert.Equal (0, preview.roles [0].transform.GetChild (0).GetChild (0).childCount);
	}

	[Fact]
	public void setRoleWithoutARoleParentUsesThePreviewItself(){
		preview.roleParent = null;
		preview.setRole (0, boardPrefab);
		Assert.Same (preview.transform, preview.roleParent);
		Assert.Equal (2, preview.transform.childCount);
	}

	[Fact]
	public void actionShowFreezesNearTheStartThenPlaysOnceThroughAndFreezesAgain(){
		preview.setRole (0, boardPrefab);
		preview.initActionShow (ActionKind.Jump);
		for (int i = 0; i < 5; i++) {
			Scenes.frames (1);
			Assert.False (preview.updatePlayingAnimation ());
		}
		Assert.Equal (0f, jump ().speed);
		Assert.InRange (jump ().normalizedTime, 0.01f, 0.03f);
		preview.playOnce ();
		string ends = "";
		for (int i = 0; i < 50; i++) {
			Scenes.frames (1);
			if (preview.updatePlayingAnimation ())
				ends += i + " ";
		}
		// Of the fifty frames after playOnce, only the thirty-sixth (i is 35) reports the end.
		Assert.Equal ("35 ", ends);
		Assert.Equal (0f, jump ().speed);
		Assert.InRange (jump ().normalizedTime, 0.01f, 0.03f);
	}

	[Fact]
	public void playOnceIsIgnoredWhilePlaying(){
		preview.setRole (0, boardPrefab);
		preview.initActionShow (ActionKind.Jump);
		preview.playOnce ();
		Scenes.frames (1);
		preview.updatePlayingAnimation ();
		Scenes.frames (10);
		preview.playOnce ();
		Assert.InRange (jump ().normalizedTime, 0.25f, 0.35f);
	}

	[Fact]
	public void endIsFoundWhenTheClipWrapsPastItOrReaches99PercentAndTheClipRewinds(){
		preview.setRole (0, boardPrefab);
		preview.initActionShow (ActionKind.Jump);
		preview.playOnce ();
		// Two steps of 0.54 leave the clip short of its end. The 0.3 step carries it past the end,
		// where the stub's modulo wraps its time, and the end is reported on one call only.
		EngineLoop.step (0.54f);
		Assert.False (preview.updatePlayingAnimation ());
		EngineLoop.step (0.54f);
		Assert.False (preview.updatePlayingAnimation ());
		EngineLoop.step (0.3f);
		Assert.True (preview.updatePlayingAnimation ());
		Assert.False (preview.updatePlayingAnimation ());
		preview.playOnce ();
		// One step of 1.194 is expected to report the end without a wrap and to leave the clip
		// rewound to 0.
		EngineLoop.step (1.194f);
		Assert.True (preview.updatePlayingAnimation ());
		Assert.Equal (0f, jump ().normalizedTime);
		Assert.False (preview.updatePlayingAnimation ());
		preview.playOnce ();
		Scenes.frames (1);
		Assert.False (preview.updatePlayingAnimation ());
	}
}
