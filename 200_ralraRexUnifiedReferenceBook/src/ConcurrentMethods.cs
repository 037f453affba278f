/*
 * Provides static helpers that guard shared objects by locking on the object itself, plus helpers
 * that run code on the thread a WinForms context requires and that wait while pumping messages.
 * The locks only serialize callers who lock the same instance, so every other access to these
 * holders and collections has to lock it too. The Sync overloads swallow every exception.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace ralraRex.UnifiedReferenceBook
{
    public static class ConcurrentMethods
    {
        /// <summary>
        /// Double-checked lazy creation in a one-element array that serves as the shared slot and
        /// the lock; the array must have at least one element. If the factory returns null, it runs
        /// again on the next call.
        /// </summary>
        public static T GetOne<T>(T[] holder, Func<T> factory) where T : class
        {
            if( holder[0] == null )
            {
                lock( holder )
                {
                    if( holder[0] == null )
                    {
                        holder[0] = factory();
                    }
                }
            }
            return holder[0];
        }

        /// <summary>
        /// Same lazy pattern for value types; after the first factory call the slot always has a
        /// value, so Value cannot throw.
        /// </summary>
        public static T GetOne<T>( T?[] holder , Func<T> factory ) where T : struct
        {
            if( !holder[0].HasValue )
            {
                lock( holder )
                {
                    if( !holder[0].HasValue )
                    {
                        holder[0] = factory();
                    }
                }
            }

            return holder[0].Value;
        }

        public static void Clear( IDictionary dictionary )
        {
            lock( dictionary )
            {
                dictionary.Clear();
            }
        }

        public static void Clear( IList list )
        {
            lock( list )
            {
                list.Clear();
            }
        }

        /// <summary>
        /// The class constraint is needed because lock only accepts reference types; the procedure
        /// runs while the lock is held.
        /// </summary>
        public static TOut Execute<TIn, TOut>( TIn parameter , Func<TIn, TOut> procedure ) where TIn : class
        {
            lock( parameter )
            {
                return procedure( parameter );
            }
        }

        /// <summary>
        /// The factory runs inside the lock and only when the key is missing, so an existing value
        /// is never replaced.
        /// </summary>
        public static void Add<TKey, TValue>( IDictionary<TKey, TValue> dictionary , TKey key , Func<TKey, TValue> valueFactory )
        {
            lock( dictionary )
            {
                if( !dictionary.ContainsKey( key ) )
                {
                    dictionary.Add( key , valueFactory( key ) );
                }
            }
        }

        /// <summary>
        /// Both ContainsKey checks sit inside one lock, so the returned flag matches whether value
        /// was set.
        /// </summary>
        public static bool TryGet<TKey, TValue>( IDictionary<TKey, TValue> dictionary , TKey key , out TValue value )
        {
            value = default( TValue );
            lock( dictionary )
            {
                if( dictionary.ContainsKey( key ) )
                {
                    value = dictionary[key];
                }

                return dictionary.ContainsKey( key );
            }
        }

        //получение ссылки на значание в словаре по ключу
        public static TValue Get<TKey, TValue>( IDictionary<TKey, TValue> dictionary , TKey key , Func<TValue, TValue> valueFactory )
        {
            lock( dictionary )
            {
                if( !dictionary.ContainsKey( key ) )
                {
                    dictionary.Add( key , default( TValue ) );
                }

                dictionary[key] = valueFactory( dictionary[key] );
                return dictionary[key];
            }
        }

        public static void Sync( ISynchronizeInvoke context , Action action )
        {
            try
            {
                if( action == null )
                {
                    return;
                }

                // A null context is treated as "already on the right thread".
                if( ( context == null ) || !context.InvokeRequired )
                {
                    action();
                }
                else
                {
                    context.Invoke( action , new object[0] );
                }
            }
            catch
            {
                Application.DoEvents();
            }
        }

        public static T Sync<T>( ISynchronizeInvoke context , Func<T> func )
        {
            try
            {
                if( func == null )
                {
                    return default( T );
                }

                if( ( context == null ) || !context.InvokeRequired )
                {
                    return func();
                }

                return ( T )context.Invoke( func , new object[0] );
            }
            catch
            {
                Application.DoEvents();
                return default( T );
            }
        }

        /// <summary>
        /// Polls every 333 ms without pumping messages, so calling it on the UI thread freezes the
        /// window until the condition turns false.
        /// </summary>
        public static void Wait( System.Func<bool> waitCondition )
        {
            while( waitCondition() )
            {
                Thread.Sleep( 333 );
            }
        }

        public static void Wait()
        {
            Wait( 0 );
        }

        /// <summary>
        /// Busy-waits while pumping messages; values below 1 pump once and return. The TickCount
        /// subtraction is unchecked integer arithmetic, so the elapsed time stays correct when the
        /// counter wraps.
        /// </summary>
        public static void Wait( int milliseconds )
        {
            Application.DoEvents();

            if( milliseconds < 1 )
            {
                return;
            }

            int timeCount = Environment.TickCount;

            while( ( Environment.TickCount - timeCount ) < milliseconds )
            {
                Application.DoEvents();
            }
        }
    }
}
