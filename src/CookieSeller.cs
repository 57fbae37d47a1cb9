/*
 * Single-instance wrapper whose Pack fires the cached "Pack" trigger on the Animator fetched in
 * Start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CookieSeller : Singleton<CookieSeller>
{
    private int _packHash = Animator.StringToHash("Pack");
    private Animator _animator;

    private void Start() => _animator = GetComponent<Animator>();

    public void Pack() => _animator.SetTrigger(_packHash);
}
