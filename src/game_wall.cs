/*
 * A breakable wall obstacle made of several rigidbody pieces under one trigger collider.
 * Create_WallObject places and skins it, caches the piece components on first use and sets it
 * ACTIVE with the pieces kinematic at their rest positions; Move_Block, called from outside,
 * scrolls it left. A hit by the character or a cannon bomb switches it to BREAK, which plays
 * effects and sound and throws the pieces with random force. Update then polls Check_Force until
 * the pieces settle and switches to BREAK_OUT. Past x = -5.5, Move_Block goes to BREAK_OUT and
 * then INACTIVE, which resets the pieces and hands the object to the pool or destroys it.
 */
using UnityEngine;

public class game_wall : MonoBehaviour {
    
    /// <summary>
    /// start_pos, sub_rigidbody and sub_collider are parallel to this array and share its indexes.
    /// </summary>
    public Transform[] sub_transform;
    Vector3[] start_pos;
    Rigidbody[] sub_rigidbody;
    Collider[] sub_collider;
    tk2dSprite[] sub_sprite;
    WALL_STATE m_state;
    Collider m_collider;
    Transform myTransform;
    /// <summary>
    /// Frame counter used by Check_Force; BREAK sets it to -10 to delay the first settle check.
    /// </summary>
    int m_checkcnt;
    /// <summary>
    /// Sprites are reloaded only when the computed type differs from this, so the initial value
    /// skips reloading for type 01.
    /// </summary>
    WALL_TYPE m_type = WALL_TYPE.WALL_TYPE_01;
    Vector3 m_breakpos;

    public WALL_STATE State { get { return m_state; } }

    float _posx;

    void Update() {
        if (m_state == WALL_STATE.BREAK) {
            Check_Force();
        }
    }

    public void Change_State(WALL_STATE _state) {
        // The state is stored before the switch, so Update and Move_Block see the new state at
        // once.
        m_state = _state;
        switch (_state) {
            case WALL_STATE.INIT: break;
            case WALL_STATE.ACTIVE:
                m_collider.enabled = true;
                Set_Object(_state);
                break;
            case WALL_STATE.BREAK:
                // The break effect appears at m_breakpos, recorded in OnTriggerEnter; the dust
                // effect uses the current position.
                if (BaseGame.isfever) {
                    effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_FEVER, m_breakpos, true);
                } else {
                    effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, m_breakpos, true);
                }
                effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_DUST, myTransform.position, true);

                // 벽이 부서질 때 사운드 처리
                if(m_type == WALL_TYPE.WALL_TYPE_00 || m_type == WALL_TYPE.WALL_TYPE_01)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_WOOD);
                }
                else
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_ICE);
                }
                
                m_collider.enabled = false;
                Set_Object(_state);
                break;
            case WALL_STATE.BREAK_OUT: Set_Object(_state); break;
            // INACTIVE first restores the pieces and then pools or destroys the object.
            case WALL_STATE.INACTIVE: Set_Object(_state); Delete_Object(); break;
        }
    }

    public void Change_WallState(WALL_STATE _state) {
        if (m_collider == null) {
            m_collider = collider;
        }
        if (myTransform == null)
            myTransform = transform;


        // The piece arrays are built only once; start_pos being null marks the first call.
        if (start_pos == null) {
            start_pos = new Vector3[sub_transform.Length];
            sub_rigidbody = new Rigidbody[sub_transform.Length];
            sub_collider = new Collider[sub_transform.Length];
            sub_sprite = GetComponentsInChildren<tk2dSprite>();

            // sprite sort
            tk2dSprite[] newarray = (tk2dSprite[])sub_sprite.Clone();
            int spriteIndex = 0;
            for (int i = 0; i < newarray.Length; i++) {
                // Sprites are reordered by the last character of their object name, e.g. a child
                // ending in "3" goes to index 2. This needs the names to end in distinct digits
                // from 1 to the sprite count.
                spriteIndex = System.Convert.ToInt32(newarray[i].gameObject.name.Substring(newarray[i].gameObject.name.Length - 1, 1)) - 1;
                sub_sprite[spriteIndex] = newarray[i];
            }
            newarray = null;

            for (int i = 0; i < sub_transform.Length; i++) {
                sub_rigidbody[i] = sub_transform[i].GetComponent<Rigidbody>();
                sub_collider[i] = sub_transform[i].GetComponent<Collider>();
            }
        }
        for (int i = 0; i < sub_transform.Length; i++) {
            // Rest positions are re-read on every call, so the pieces must already be in their
            // rest layout; the INACTIVE state puts them back there before the object is pooled.
            start_pos[i] = sub_transform[i].localPosition;
        }
        Change_State(_state);
    }

    public void Delete_Object() {
        if (BaseGame.garbagecontrol != null) {
            // The pool receives the object together with its current scale.
            BaseGame.garbagecontrol.Recive_GameObject(gameObject, myTransform.localScale);
        } else {
            Destroy(gameObject);
        }
    }

    public void Create_WallObject() {
        if (m_collider == null) {
            m_collider = collider;
        }
        Change_WallState(WALL_STATE.ACTIVE);
    }
    public void Create_WallObject(Vector3 _pos, Vector3 _scale) {
        // This already switches to ACTIVE. The ACTIVE call at the end repeats it after the
        // position, scale and sprite type have been applied.
        Create_WallObject();
        myTransform.position = _pos;
        if (myTransform.localScale != _scale) {
            myTransform.localScale = _scale;
        }
        for (int i = 0; i < sub_transform.Length; i++) {
            sub_transform[i].localPosition = start_pos[i];
            sub_rigidbody[i].isKinematic = true;
        }
        
        WALL_TYPE _walltype = WALL_TYPE.WALL_TYPE_00;
        int speedcnt = BaseGame.gamespeed_level;

        if (BaseGame.game_type == GAME_TYPE.DUNGEON) {
            speedcnt = 5;
            _walltype = WALL_TYPE.WALL_TYPE_05;
        } else if (BaseGame.game_thema == 9) {
            _walltype = WALL_TYPE.WALL_TYPE_05;
        } else {
            // The speed level is capped at 5 so the computed type stays within one theme's block
            // of ten.
            if (speedcnt > 5)
                speedcnt = 5;
            // Type is theme * 10 + speed level, e.g. theme 2 at speed 3 gives type 23. Dungeon
            // mode and theme 9 always use type 05.
            _walltype = (WALL_TYPE)(BaseGame.game_thema * 10 + speedcnt);
        }
        
        if (m_type != _walltype) {
            m_type = _walltype;
            for (int i = 0; i < sub_sprite.Length; i++) {
                // Sprite names use two-digit type and piece numbers, e.g. type 23, piece 1 gives
                // "w_t23_01".
                sub_sprite[i].SetSprite(string.Format("w_t{0:00}_{1:00}", (int)m_type, i + 1));
            }
        }
        
        Change_State(WALL_STATE.ACTIVE);
        
    }

    void Set_Object(WALL_STATE _state) {
        m_checkcnt = 0;
        switch (_state) {
            case WALL_STATE.INIT:
                m_collider.enabled = false;
                break;
            case WALL_STATE.ACTIVE:
                m_collider.enabled = true;
                for (int i = 0; i < sub_transform.Length; i++) {
                    sub_transform[i].localPosition = start_pos[i];
                    sub_rigidbody[i].isKinematic = true;
                    sub_collider[i].enabled = false;
                    sub_rigidbody[i].Sleep();
                }
                break;
            case WALL_STATE.BREAK:
                // Starting at -10, the counter needs 15 frames to pass 4, so the first settle
                // check waits for the pieces to fly.
                m_checkcnt = -10;
                m_collider.enabled = false;
                for (int i = 0; i < sub_transform.Length; i++) {
                    sub_rigidbody[i].isKinematic = false;
                    sub_collider[i].enabled = true;
                    sub_rigidbody[i].WakeUp();

                    float _value0;
                    float _value1;
                    int chr_lvl = Util_Game.Get_Chrlevel(BaseGame.sel_chr);
                    if (BaseGame.isfever)
                        chr_lvl = 110;

                    Vector3 f;
                    Vector3 up;
                    // The forward layer gets a stronger push. E.g. at level 10 the x force is 2.6
                    // to 5.7 and the y force is 2.1 to 3.4. The spin uses the integer
                    // Random.Range, so torque is a whole number.
                    if (BaseGame.forwordlayer) {
                        _value0 = chr_lvl * 0.03f;
                        _value1 = chr_lvl * 0.02f;
                        f = new Vector3(Random.Range( (2.3f+ _value0), (5.4f+ _value0)), Random.Range((1.9f+ _value1), (3.2f+ _value1)), 0);
                        up = new Vector3(0, 0, -Random.Range(5, 120));
                    } else {
                        _value0 = chr_lvl * 0.02f;
                        _value1 = chr_lvl * 0.006f;
                        f = new Vector3(Random.Range((1f + _value0), (2.7f + _value0)), Random.Range((1f + _value1), (2f + _value1)), 0);
                        up = new Vector3(0, 0, -Random.Range(0, 100));
                    }

                    sub_rigidbody[i].AddForce(f);
                    sub_rigidbody[i].AddTorque(up);
                }

                // Points are given only in the main and tutorial scenes, and only while the
                // character's power check passes.
                if (Application.loadedLevelName == 
                    Scene_Type.Game_Main.ToString() ||
                    Application.loadedLevelName == 
                    Scene_Type.Game_Tutorial.ToString()) {
                    if (BaseGame.chrscript.Get_Power()) {
                        Game_Mgmt.instance.Set_GameScore("wall");
                    }
                }
                break;
            case WALL_STATE.BREAK_OUT:
                for (int i = 0; i < sub_transform.Length; i++) {
                    // BREAK_OUT freezes the pieces where they lie without moving them back.
                    sub_rigidbody[i].isKinematic = true;
                    sub_collider[i].enabled = false;
                    sub_rigidbody[i].Sleep();
                }
                break;
            case WALL_STATE.INACTIVE:
                for (int i = 0; i < sub_transform.Length; i++) {
                    // Only pieces still simulated are frozen, but every piece returns to its rest
                    // position with zero rotation.
                    if (!sub_rigidbody[i].isKinematic) {
                        sub_rigidbody[i].isKinematic = true;
                        sub_collider[i].enabled = false;
                        sub_rigidbody[i].Sleep();
                    }
                    sub_transform[i].localPosition = start_pos[i];
                    sub_transform[i].localRotation = Quaternion.Euler(Vector3.zero);
                }
                break;
        }
    }

    void Check_Force() {
        m_checkcnt++;
        // The pieces are checked once every five Update calls.
        if (m_checkcnt > 4) {
            m_checkcnt = 0;
            int _value = 0;
            for (int i = 0; i < sub_transform.Length; i++) {
                // A piece counts as still in play if it moves faster than 0.17 above y = -1.8, or
                // if it sits above y = 0.1 at any speed; when none do, the wall goes to BREAK_OUT.
                if(sub_rigidbody[i].velocity.magnitude > 0.17f && sub_transform[i].localPosition.y > -1.8f) {
                    _value++;
                }else if (sub_transform[i].localPosition.y > 0.1f) {
                    _value++;
                }
            }
            if (_value == 0) {
                Change_State(WALL_STATE.BREAK_OUT);
            }
        }
    }

    public void Move_Block() {

        if (m_state == WALL_STATE.INACTIVE || m_state == WALL_STATE.INIT)
            return;
        
        _posx = -BaseGame.gamespeed;

        if (Util_Game.Get_BackLayer(myTransform.position.z) && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
        {
            // Back-layer walls scroll at a scaled speed, except in the tutorial scene.
            _posx *= BaseGame.ditancespeed;
        }        
        myTransform.Translate(_posx, 0, 0);

        // The first call past x = -5.5 moves the wall to BREAK_OUT and the next one to INACTIVE,
        // so leaving takes two calls.
        if (myTransform.position.x < -5.5f) {
            if(m_state != WALL_STATE.BREAK_OUT) {
                Change_State(WALL_STATE.BREAK_OUT);
            } else {
                Change_State(WALL_STATE.INACTIVE);
            }            
        }
    }

    
    void OnTriggerEnter(Collider other) {
        if(Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name) || other.tag == "canon_bomb") {
            // The state check stops a wall that is already breaking from breaking again.
            if(m_state != WALL_STATE.BREAK && m_state!= WALL_STATE.BREAK_OUT) {
                m_breakpos = myTransform.position;
                Change_State(WALL_STATE.BREAK);
            }
        }
    }
}
