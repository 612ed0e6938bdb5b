/*
 * GameObject extension methods for walking the transform hierarchy lazily and for finding
 * components by interface type. Children yields the direct children. ChildrenAll and
 * ChildrenAllAndSelf recurse depth-first and drop any child that fails the predicate together with
 * its whole subtree. IsHierarchy briefly forces the object active to read activeInHierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniLinq
{
    public static class MLUnityEnumerable
    {
        public static IEnumerable<GameObject> Children(this GameObject obj)
        {
            // childCount is read on every step of the lazy loop. Children added or removed during
            // enumeration change what is yielded.
            for (int i = 0;i < obj.transform.childCount;++i)
                yield return obj.transform.GetChild(i).gameObject;
        }

        public static IEnumerable<GameObject> ChildrenAll(this GameObject obj)
        {
            return obj.ChildrenAll(gameObject => true);
        }

        public static IEnumerable<GameObject> ChildrenAll(
            this GameObject obj, Func<GameObject, bool> wherePredicateInHierarchy)
        {
            // The predicate is tested on children only, never on obj. Example: root, then A
            // failing the predicate, then B under A: neither A nor B is yielded.
            foreach (var child
                in obj.Children().Where(wherePredicateInHierarchy))
            {
                foreach (var c in child.ChildrenAllAndSelf(wherePredicateInHierarchy))
                {
                    yield return c;
                }
            }
        }

        public static IEnumerable<GameObject> ChildrenAllAndSelf(this GameObject obj)
        {
            return obj.ChildrenAllAndSelf(gameObject => true);
        }

        public static IEnumerable<GameObject> ChildrenAllAndSelf(
            this GameObject obj, Func<GameObject, bool> wherePredicateInHierarchy)
        {
            // obj itself is yielded first, before its descendants, even if it would fail the
            // predicate.
            yield return obj;

            foreach (var child
                in obj.Children().Where(wherePredicateInHierarchy))
            {
                foreach (var c in child.ChildrenAllAndSelf(wherePredicateInHierarchy))
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// hierarchy上でenableか？
        /// </summary>
        public static bool IsHierarchy(this GameObject obj)
        {
            // activeSelfを記憶
            var b = obj.activeSelf;

            // With the object itself forced active, activeInHierarchy depends only on its parents.
            // Toggling activeSelf can run OnEnable and OnDisable on its components.
            obj.SetActive(true);
            // ここにhierarchy上でenableになっているか
            var res = obj.activeInHierarchy;

            // 記憶しておいたactiveSelfを再度設定
            obj.SetActive(b);

            return res;
        }

        /// <summary>
        /// GameObjectにアタッチされたインターフェースを検索し、
        /// 一番最初に見つけたインスタンスを返す。
        /// </summary>
        /// <returns>
        /// 見つけたインターフェース。見つからなければnull。
        /// インターフェースが複数あると、どれが返ってくるかは不定。
        /// </returns>
        public static T GetInterface<T>(this GameObject obj) where T : class 
        { 
            // Keeps only components that implement T. FirstOrDefault gives null when none does.
            return obj.GetComponents<Component>().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// GameObjectにアタッチされているインターフェースをすべて取得する。
        /// </summary>
        public static IEnumerable<T> GetInterfaces<T>(this GameObject obj) where T : class 
        { 
            return obj.GetComponents<Component>().OfType<T>();
        }
    }
}
