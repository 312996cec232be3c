/*
 * Adds an extension method that returns a new array holding length elements of source, taken from
 * index start onward.
 */
using System;

namespace RalnoTix
{
    // *****************************************************
    /// <summary>
    /// 配列用拡張メソッドクラス
    /// </summary>
    // *****************************************************
    internal static class ArrayExtensionmMethods
    {
        /// <summary>
        /// 指定した始点、長さから配列をコピーする
        /// </summary>
        /// <typeparam name="T">任意の型</typeparam>
        /// <param name="source">転送元配列</param>
        /// <param name="start">配列の始点</param>
        /// <param name="length">長さ</param>
        /// <returns>コピーした値</returns>
        public static T[] Copy<T>(this T[] source, int start, int length)
        {
            // start must index an existing element, and length must be positive and fit inside the
            // array, so empty copies are rejected. For a 5-element array, start 3 allows a length
            // of 1 or 2.
            if (start < 0 || start >= source.Length)
                throw new ArgumentOutOfRangeException("start");
            if (length <= 0 || (start + length) > source.Length)
                throw new ArgumentException("length");

            T[] destination = new T[length];
            Array.Copy(source, start, destination, 0, length);
            return destination;
        }
    }
}
