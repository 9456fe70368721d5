/*
 * Adds nothing to BasePanel; it only gives this panel its own type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePanel : BasePanel {
   


}
